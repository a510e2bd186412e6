/*
 * Returns the property that a lambda such as x => x.Name reads; any other lambda body makes a cast
 * throw.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;

namespace QuameVio
{
    public static class PropertyHelper<T>
    {
        public static PropertyInfo GetProperty<TValue>(Expression<Func<T, TValue>> selector)
        {
            return (PropertyInfo)((MemberExpression)selector.Body).Member;
        }
    }
}
