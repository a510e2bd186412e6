/*
 * Parses a string to an enum member by its name; Enum.Parse throws on an unknown name.
 */
using System;

namespace QuameVio
{
    public static class StringExtensions
    {
        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
