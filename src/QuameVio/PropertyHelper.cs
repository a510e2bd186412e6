using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Linq.Expressions;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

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
