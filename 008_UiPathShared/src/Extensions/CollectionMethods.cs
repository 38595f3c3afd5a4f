using System;
using System.Collections;
using System.Collections.Generic;

namespace UiPath.Shared.Extensions
{
    public static class CollectionMethods
    {
        /// <summary>
        /// Runs the action on each item; a null sequence does nothing.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null)
                return;
            foreach (var item in source)
                action(item);
        }

        /// <summary>
        /// As the sequence form; chosen for collections, also where the sequence form of
        /// <c>UiPath.Shared.EnumerableExtensions</c> is in scope as well.
        /// </summary>
        public static void ForEach<T>(this IReadOnlyCollection<T> source, Action<T> action) => ((IEnumerable<T>)source).ForEach(action);

        /// <summary>
        /// The value stored under the key when it is a <typeparamref name="T"/>, else default: for
        /// <c>Exception.Data</c> and other untyped dictionaries.
        /// </summary>
        public static T GetValueOrDefault<T>(this IDictionary dictionary, object key)
        {
            return dictionary != null && dictionary.Contains(key) && dictionary[key] is T value ? value : default;
        }
    }
}
