/*
 * Orders items by a string id. A PositionAfterRule for a (target, reference) pair places the
 * target after the reference, and pairs without such a rule fall back to their positions in the
 * initial order. Sort first sorts with a rule-free instance, which compares only initial positions
 * and null ids, and then sorts with the rules. Clone and CopyFrom copy the rules, while the id
 * function and the initial order are shared.
 */
using System;
using System.Collections.Generic;
using NuGet.Packaging;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.App.Collections
{
    public sealed class OrderingRuleSet<T> : IComparer<T>, ICloneable<OrderingRuleSet<T>>, ICopyFrom<OrderingRuleSet<T>>
    {
        private readonly Func<T, string> _getId;
        private readonly InitialOrder _initialOrder;
        /// <summary>
        /// Holds at most one rule per (target, reference) pair, and AddRule replaces an earlier
        /// rule for the same pair.
        /// </summary>
        private readonly Dictionary<(string targetId, string referenceId), RelativeOrderingRule> _rulesWithReferenceMap = new Dictionary<(string, string), RelativeOrderingRule>();
        private OrderingRuleSet<T> _initialOrderComparison;

        /// <summary>
        /// Ordering rule set.
        /// </summary>
        /// <param name="initialOrder">An order by appereance</param>
        /// <param name="getId">A function to identify an item.</param>
        public OrderingRuleSet(InitialOrder initialOrder, Func<T, string> getId)
        {
            this._initialOrder = initialOrder;
            this._getId = getId;
        }

        public OrderingRuleSet<T> Clone()
        {
            var clone = new OrderingRuleSet<T>(this._initialOrder, this._getId);
            clone.CopyFrom(this);
            return clone;
        }

        public void CopyFrom(OrderingRuleSet<T> other)
        {
            this._rulesWithReferenceMap.Clear();
            this._rulesWithReferenceMap.AddRange(other._rulesWithReferenceMap);
        }

        /// <summary>
        /// Sorts the collection according to this ordering rule set.
        /// It will sort by identity the first time.
        /// </summary>
        /// <param name="collection"></param>
        public void Sort(List<T> collection)
        {
            if (this._initialOrderComparison == null)
                this._initialOrderComparison = new OrderingRuleSet<T>(this._initialOrder, this._getId);

            collection.Sort(this._initialOrderComparison);
            //Property order is not stable. Sort them by identity
            collection.Sort(this);
        }

        public int Compare(T x, T y)
        {
            var xId = this._getId(x);
            var yId = this._getId(y);

            if (xId == null && yId == null)
                return 0;

            // Items whose id is null sort after every item that has an id.
            if (xId == null)
                return 1;

            if (yId == null)
                return -1;

            // A rule acts only on the exact pair it names: with A after B and B after C, the order
            // of A and C is decided by their initial positions.
            if (this._rulesWithReferenceMap.TryGetValue((xId, yId), out var xAfterY) && xAfterY is PositionAfterRule)
                return 1;

            if (this._rulesWithReferenceMap.TryGetValue((yId, xId), out var yAfterX) && yAfterX is PositionAfterRule)
                return -1;

            // An id that is missing from the order map compares using the default value of the
            // map's value type.
            this._initialOrder.Order.TryGetValue(xId, out var idOfX);
            this._initialOrder.Order.TryGetValue(yId, out var idOfY);
            // For example, positions A=0 and B=1 give -1, so A comes first; after an A-after-B
            // rule is added, Compare(A, B) returns 1 and B comes first.
            return idOfX.CompareTo(idOfY);
        }

        public OrderingRuleSet<T> AddRule(OrderingRule rule)
        {
            // Rules of any other kind are ignored, and the method returns this so that calls can
            // be chained.
            if (rule is RelativeOrderingRule relativeRule)
                this._rulesWithReferenceMap[(relativeRule.TargetId, relativeRule.ReferenceId)] = relativeRule;
            return this;
        }
    }
}
