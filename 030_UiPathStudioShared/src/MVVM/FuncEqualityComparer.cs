/*
 * Wraps an optional equality function as an IEqualityComparer, using ObjectHelper.AreEqual when no
 * function is given.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared.MVVM
{
    public class FuncEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _comparer;

        public FuncEqualityComparer(Func<T, T, bool> comparer)
        {
            _comparer = comparer;
        }

        public bool Equals(T x, T y)
        {
            if (_comparer != null)
            {
                return _comparer(x, y);
            }
            else
            {
                return ObjectHelper.AreEqual(x, y);
            }
        }

        /// <summary>
        /// The supplied function plays no part here; the item's own GetHashCode is used, which
        /// throws NullReferenceException for a null item.
        /// </summary>
        public int GetHashCode(T x)
        {
            return x.GetHashCode();
        }
    }
}
