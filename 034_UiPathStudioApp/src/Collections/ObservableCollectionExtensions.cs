/*
 * Reorders an observable collection in place: it sorts a copy with an OrderingRuleSet, then moves
 * items to match, so observers see Move events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UiPath.Studio.App.Collections;

public static class ObservableCollectionExtensions
{
    public static void Sort<T>(this ObservableCollection<T> collection, OrderingRuleSet<T> comparison)
    {
        var sortableList = new List<T>(collection);
        comparison.Sort(sortableList);
        SyncPositions(collection, sortableList);
    }

    private static void SyncPositions<T>(ObservableCollection<T> collection, List<T> list)
    {
        // For example, [c,a,b] sorted to [a,b,c]: at 0, a moves from index 1; at 1, b moves from
        // index 2; index 2 already matches.
        for (int i = 0; i < list.Count; ++i)
        {
            if (!EqualityComparer<T>.Default.Equals(collection[i], list[i]))
            {
                collection.Move(collection.IndexOf(list[i]), i);
            }
        }
    }
}
