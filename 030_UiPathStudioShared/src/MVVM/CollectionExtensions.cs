/*
 * Small collection helpers: run an action over any sequence, remove the first or last list
 * element, add a range to any ICollection, and compare two sequences element by element.
 * RemoveFirst, RemoveLast and AddRange check their arguments with Argument.IsNotNull. IsEqualTo
 * builds on FuncEqualityComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared;

namespace UiPath.Studio.Shared.MVVM
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// A null collection is silently ignored, and an empty one never calls the action. A null
        /// action throws NullReferenceException on the first item.
        /// </summary>
        public static void ForEach<TItem>(this IEnumerable<TItem> collection, Action<TItem> action)
        {
            if (collection == null)
                return;
            foreach(var item in collection)
            {
                action(item);
            }
        }

        /// <summary>
        /// Removes the last element of the list. If the list is empty, it does nothing.
        /// </summary>
        public static void RemoveLast(this IList list)
        {
            Argument.IsNotNull("list", list);
            if (list.Count == 0)
                return;
            list.RemoveAt(list.Count - 1);
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> range)
        {
            Argument.IsNotNull("collection", collection);
            Argument.IsNotNull("range", range);
            // Items are added one at a time through Add, so an observable target raises one
            // notification per item. If an Add throws partway, the items before it stay added.
            foreach (var item in range)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Removes the first element of the list. If the list is empty, it does nothing.
        /// </summary>
        public static void RemoveFirst(this IList list)
        {
            Argument.IsNotNull("list", list);
            if (list.Count == 0)
                return;
            // RemoveAt(0) shifts every remaining item down by one index.
            list.RemoveAt(0);
        }
        
        /// <summary>
        /// Checks if two sequences are are equal.
        /// </summary>
        /// <typeparam name="T">Item type.</typeparam>
        /// <param name="sequenceA">First sequence</param>
        /// <param name="sequenceB">Second sequence.</param>
        /// <param name="compare">Item comparer. If none is specified, Object.Equals is used.</param>
        /// <returns><c>True</c> if both sequences are not <c>null</c> and they have the same sequence. Otherwise, returns false.</returns>
        public static bool IsEqualTo<T>(this IEnumerable<T> sequenceA, IEnumerable<T> sequenceB, Func<T, T, bool> compare = null)
        {
            // The same instance counts as equal without being enumerated.
            if (ReferenceEquals(sequenceA, sequenceB))
            {
                return true;
            }

            if (sequenceA == null || sequenceB == null)
            {
                return false;
            }

            // SequenceEqual compares items pairwise in order and also requires equal lengths, so
            // [1,2,3] against [1,2] is false. A null compare falls back to ObjectHelper.AreEqual
            // inside the comparer.
            return sequenceA.SequenceEqual(sequenceB, new FuncEqualityComparer<T>(compare));
        }
    }
}
