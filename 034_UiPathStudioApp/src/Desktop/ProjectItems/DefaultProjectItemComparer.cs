/*
 * Sorts project items by OrderNumber ascending, then by Name ignoring case under the current
 * culture, with null names treated as empty. For example, (1,"b") sorts before (2,"a"), and
 * (1,"a") before (1,"B"). A single shared instance is exposed through Instance.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Desktop.ProjectItems
{
    public sealed class DefaultProjectItemComparer : IComparer<IProjectItem>
    {
        private DefaultProjectItemComparer() { }

        /// <inheritdoc/>
        public int Compare(IProjectItem x, IProjectItem y)
        {
            int numberCompare = x.OrderNumber.CompareTo(y.OrderNumber);

            if (numberCompare != 0)
            {
                return numberCompare;
            }

            string a = x?.Name ?? string.Empty;
            string b = y?.Name ?? string.Empty;

            return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
        }

        public static DefaultProjectItemComparer Instance { get; } = new();
    }
}
