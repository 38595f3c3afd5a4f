/*
 * Maps each string in a list to its first index, so ["a","b"] gives a→0 and b→1. A duplicate entry
 * makes ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.App.Collections;

public sealed class InitialOrder
{
    public InitialOrder(IList<string> order) => Order = order.ToDictionary(p => p, order.IndexOf);

    public IReadOnlyDictionary<string, int> Order { get; }
}
