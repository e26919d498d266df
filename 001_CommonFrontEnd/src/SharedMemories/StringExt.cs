/*
 * Adds Truncate: null or empty pass through, longer strings are cut to maxLength, negative
 * maxLength throws.
 */
using System;

namespace CommonFrontEnd.SharedMemories
{
    public static class StringExt
    {
        public static String Truncate(this String value, Int32 maxLength)
        {
            if (String.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
