/*
 * Adds a sequence to a set through UnionWith, skipping items already present.
 */
using System.Collections.Generic;

namespace UiPath.WorkflowProcessor.Common.Extensions;

public static class HashSetExtensions
{
    public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> items) => set.UnionWith(items);
}
