using System.Collections;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Null and emptiness checks the quote entry reads as methods of the value.
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        /// <summary>
        /// True when the collection exists and holds at least one item.
        /// </summary>
        public static bool IsNotNullAndNotEmpty(this IEnumerable values)
        {
            return values != null && values.GetEnumerator().MoveNext();
        }
    }
}
