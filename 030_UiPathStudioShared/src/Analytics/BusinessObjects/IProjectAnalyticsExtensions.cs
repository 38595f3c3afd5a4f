/*
 * Counts a project's files by lowercased extension for analytics. GetFilesCountByExtension walks
 * the item tree depth first from the root with a local recursive function, tallying each item
 * location's extension in one dictionary the walk shares.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Analytics.BusinessObjects
{
    public static class IProjectAnalyticsExtensions
    {
        /// <summary>
        /// Static, so one instance is shared by every call.
        /// </summary>
        private static IFileSystem _fileSystem = new FileSystem();

        /// <summary>
        /// Gets files count per File Extension from the given project
        /// </summary>
        /// <param name="project">Project root item</param>
        public static Dictionary<string, int> GetFilesCountByExtension(this IProject project)
        {
            if (project == null || project.Root == null)
                return new Dictionary<string, int>();

            var map = new Dictionary<string, int>();

            // Children are visited before the item itself, and the depth of nesting sets the depth
            // of recursion.
            void walkItems(IProjectItem projectItem)
            {
                var children = projectItem.GetChildren(false);
                foreach (var child in children ?? Array.Empty<IProjectItem>())
                {
                    walkItems(child);
                }

                if (string.IsNullOrEmpty(projectItem.Location))
                    return;

                var ext = string.Empty;
                try
                {
                    // The extension includes the dot, and lowercasing merges case variants:
                    // Main.xaml, b.XAML and c.json give {".xaml": 2, ".json": 1}. Paths that
                    // GetExtension rejects are skipped.
                    ext = _fileSystem.Path.GetExtension(projectItem.Location).ToLowerInvariant();
                }
                catch (ArgumentException)
                {
                    return;
                }
                if (string.IsNullOrEmpty(ext))
                    return;

                // A missing key leaves value at 0, so the first occurrence stores 1.
                map.TryGetValue(ext, out var value);
                map[ext] = ++value;
            }
            walkItems(project.Root);

            return map;
        }
    }
}
