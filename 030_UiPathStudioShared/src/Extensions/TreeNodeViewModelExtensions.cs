/*
 * Builds the ancestor chain of a tree node, root first and without the node itself, and joins the
 * ancestors' display names with " > ". A node with no parent gives an empty list and an empty
 * string.
 */
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Extensions
{
    public static class TreeNodeViewModelExtensions
    {
        public static List<TreeNodeViewModel<T>> GetTreePath<T>(this TreeNodeViewModel<T> nodeViewModel)
            where T : ITreeModel<T>
        {
            var paths = new List<TreeNodeViewModel<T>>();

            if (nodeViewModel == null)
            {
                return paths;
            }

            for (var parent = nodeViewModel.Parent; parent != null; parent = parent.Parent)
            {
                // Inserting at the front turns the upward walk into root-first order; for root R,
                // child A and node B, the list is [R, A].
                paths.Insert(0, parent);
            }

            return paths;
        }

        public static string GetTreePathAsString<T>(this TreeNodeViewModel<T> nodeViewModel)
            where T : ITreeModel<T>
        {
            var paths = nodeViewModel.GetTreePath();

            return string.Join(" > ", paths.Select(x => x.DisplayName));
        }
    }
}
