/*
 * Walks a project item tree depth first, starting with the root and visiting each parent before
 * its children, and collects the items that pass a filter. GetProjectItems builds the full list up
 * front; EnumerateProjectItems yields matches only as the caller iterates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Settings;
using UiPath.Studio.Shared.Extensions;
using Newtonsoft.Json;

namespace UiPath.Studio.Shared.Extensions
{
    public static class ProjectItemExtensions
    {
        public static IReadOnlyCollection<IProjectItem> GetProjectItems(this IProjectItem root, Predicate<IProjectItem> filter)
        {
            var projectItems = new List<IProjectItem>();

            void GetChildrenOfType(IProjectItem parent)
            {
                if (filter(parent))
                {
                    projectItems.Add(parent);
                }

                var children = parent.GetChildren(false);
                // A null child collection counts as a leaf and ends the walk on that branch.
                children?.ForEach(child => GetChildrenOfType(child));
            }

            GetChildrenOfType(root);
            return projectItems;
        }

        public static IEnumerable<IProjectItem> EnumerateProjectItems(this IProjectItem root, Predicate<IProjectItem> filter)
        {
            // Each nested level re-yields its matches upward, and filter runs only when iteration
            // reaches an item, so stopping early skips the rest of the tree.
            IEnumerable<IProjectItem> GetChildrenOfType(IProjectItem parent)
            {
                if (filter(parent))
                {
                    yield return parent;
                }

                foreach (var child in parent.GetChildren(false))
                {
                    foreach (var item in GetChildrenOfType(child))
                    {
                        yield return item;
                    }
                }
            }

            foreach (var item in GetChildrenOfType(root))
            {
                yield return item;
            }
        }
    }
}
