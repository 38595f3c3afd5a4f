using System;
using System.Windows;

namespace UiPath.Studio.Shared.Utilities
{
    public static partial class DependencyObjectExtensions
    {
        /// <summary>
        /// The object as a <typeparamref name="T"/> when it is one and passes the filter (if any);
        /// null otherwise.
        /// </summary>
        public static T As<T>(this DependencyObject dependencyObject, Func<T, bool> filter = null) where T : DependencyObject
        {
            return dependencyObject is T result && (filter == null || filter(result)) ? result : null;
        }
    }
}
