/*
 * Searches the WPF visual and logical trees, downward for descendants and upward for an ancestor
 * of a requested type. The visual searches go depth-first in child index order and are lazy.
 * Callers that take only the first match therefore stop walking there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Utilities
{
    public static partial class DependencyObjectExtensions
    {
        public static T GetFirstChildOfType<T>(this DependencyObject dependencyObject, Func<T, bool> filter = null) where T : DependencyObject
        {
            return dependencyObject.GetChildren(filter).FirstOrDefault();
        }

        /// <summary>
        /// Yields matching descendants in pre-order, each child before its own children, and never
        /// the starting object. A child is yielded when As with the filter returns non-null. Null
        /// input yields nothing.
        /// </summary>
        public static IEnumerable<T> GetChildren<T>(this DependencyObject dependencyObject, Func<T, bool> filter = null)
            where T : DependencyObject
        {
            if (dependencyObject == null)
                yield break;

            int count = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, i);
                var resultFromChild = child.As(filter);
                if (resultFromChild != null)
                    yield return resultFromChild;

                foreach (var subResult in child.GetChildren(filter))
                {
                    yield return subResult;
                }
            }
        }
        
        /// <summary>
        /// Unlike the visual search, this returns the starting object itself when it is already a
        /// T. Logical children that are not DependencyObjects, such as plain strings, are skipped.
        /// </summary>
        public static T GetLogicalFirstChildOfType<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject == null)
                return null;

            if (dependencyObject is T child)
                return child;
            else
                return LogicalTreeHelper.GetChildren(dependencyObject)
                    .OfType<DependencyObject>()
                    .Select(depObj => depObj.GetLogicalFirstChildOfType<T>())
                    .FirstOrDefault(res => res != null);
        }

        /// <summary>
        /// The search starts from the visual parent, so the object itself never matches. At the
        /// root the recursive call receives null and returns null.
        /// </summary>
        public static T GetParent<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject == null)
                return null;

            var parent = VisualTreeHelper.GetParent(dependencyObject);

            // Browse up the VisualTree while the object is not found or not null
            if (parent is T target)
                return target;
            else
                return parent.GetParent<T>();
        }
    }
}
