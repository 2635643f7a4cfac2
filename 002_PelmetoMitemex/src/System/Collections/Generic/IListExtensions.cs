using System.Linq;

namespace System.Collections.Generic
{
    public static class IListExtensions
    {
        /// <summary>
        /// Check if a collection contains the specified index
        /// </summary>
        /// <param name="list">List.</param>
        /// <param name="index">Index.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static bool InRange<T>(this IList<T> list, int index)
        {
            if (list == null)
            {
                return false;
            }

            // Valid indexes run from 0 to Count - 1, so for Count 3 only 0, 1 and 2 pass, and an
            // empty list accepts no index.
            return index >= 0 && !(index > list.Count - 1);
        }

        public static bool HasItems(this IList list)
        {
            if (list == null) return false;
            if (list.Count == 0) return false;

            return true;
        }
        public static bool HasItems<T>(this IEnumerable<T> list)
        {
            if (list == null) return false;
            // Counting goes through ToList, so the whole sequence is enumerated here, including
            // any lazy query behind it.
            if (list.ToList().Count == 0) return false;

            return true;
        }
    }
}
