/*
 * Adds an in-place swap of two list elements by index; an out-of-range index throws from the
 * indexer.
 */
using System.Collections.Generic;

namespace UiPath.DriverExtensions.Extensions
{
    public static class ListExtensions
    {
        public static void Swap<T> (this IList<T> values, int indexA, int indexB)
        {
            var tmp = values[indexA];
            values[indexA] = values[indexB];
            values[indexB] = tmp;
        }
    }
}
