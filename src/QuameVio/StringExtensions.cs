using System;

namespace QuameVio
{
    public static class StringExtensions
    {
        /// <summary>
        /// The enum value of that name (case-sensitive); an unknown name throws.
        /// </summary>
        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
