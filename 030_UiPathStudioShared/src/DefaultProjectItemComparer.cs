/*
 * Sorts project items by name, using the current culture and ignoring case. A null item or a null
 * name is treated as an empty name, and one shared instance is exposed through Instance.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Analytics;

namespace UiPath.Studio.Shared
{
    public class DefaultProjectItemComparer : IComparer<IProjectItem>
    {
        private DefaultProjectItemComparer()
        {

        }

        public int Compare(IProjectItem x, IProjectItem y)
        {
            string xName = x?.Name ?? string.Empty;
            string yName = y?.Name ?? string.Empty;
            return string.Compare(xName, yName, StringComparison.CurrentCultureIgnoreCase);
        }

        public static DefaultProjectItemComparer Instance { get; } = new DefaultProjectItemComparer();
    }
}
