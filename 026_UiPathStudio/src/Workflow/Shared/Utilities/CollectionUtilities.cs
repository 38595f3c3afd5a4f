using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Workflow.Shared.Utilities
{
    public static class CollectionUtilities
    {
        /// <summary>
        /// Returns true if the source IEnumerable is null or empty
        /// </summary>
        /// <typeparam name="T">The type of the elements of source.</typeparam>
        /// <param name="enumerable">The sequence to check if emptyness.</param>
        /// <returns>True if the source sequence is null or empty, false otherwise.</returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            return enumerable == null || !enumerable.Any();
        }
    }
}
