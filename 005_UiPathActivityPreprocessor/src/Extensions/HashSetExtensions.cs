/*
 * Adds a value to a HashSet only after a Contains check finds it absent.
 */
using System.Collections.Generic;

namespace UiPath.ActivityPreprocessor.Extensions
{
    public static class HashSetExtensions
    {
        public static void AddIfNotExists<T>(this HashSet<T> hashSet, T val)
        {
            if (!hashSet.Contains(val))
            {
                hashSet.Add(val);
            }
        }
    }
}
