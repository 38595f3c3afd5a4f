/*
 * Builds, matches and excludes lists of file paths. GetEnumeratedFiles accepts several search
 * patterns joined by '|' and concatenates one enumeration per pattern. FilterFiles turns each
 * wildcard filter into a prefix, suffix or exact test (GetFilterType) and checks it with
 * IsFilterMatch. Every comparison ignores case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UiPath.Shared;

namespace UiPath.Project.FilesProvider
{
    public static class FileFiltersExtensions
    {
        private enum FilterType
        {
            StartsWith,
            EndsWith,
            ExactMatch
        }

        public static IEnumerable<string> GetEnumeratedFiles(this IFileSystemService fileSystem, string path, string searchPattern)
        {
            return GetEnumeratedFiles(fileSystem, path, searchPattern, SearchOption.TopDirectoryOnly);
        }

        public static IEnumerable<string> GetEnumeratedFiles(this IFileSystemService fileSystem, string path, string searchPattern, SearchOption searchOption)
        {
            // Each '|'-separated pattern is trimmed and searched separately, so "*.xaml | *.json"
            // runs two searches and concatenates their results in pattern order; a file matching
            // both patterns appears twice.
            return searchPattern.Contains('|') ? searchPattern.Split('|').SelectMany(pattern => fileSystem.EnumerateFiles(path, pattern.Trim(), searchOption)) : fileSystem.EnumerateFiles(path, searchPattern, searchOption);
        }

        public static string ToFolderFilter(this string folder)
        {
            return $"{folder}{Path.DirectorySeparatorChar}*";
        }

        public static string ToFolderFilter(params string[] pathFolders)
        {
            // The folders are joined first, so ("a", "b") gives "a\b\*" on Windows.
            return ToFolderFilter(string.Join(Path.DirectorySeparatorChar.ToString(), pathFolders));
        }

        public static bool HasExtension(this string fileName, string extension)
        {
            // Only the end of the string is compared, ignoring case, so "Main.XAML" matches
            // ".xaml".
            return fileName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase);
        }

        public static IEnumerable<string> HasExtension(this IEnumerable<string> fileNames, string extension)
        {
            return fileNames.Where(f => f.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase));
        }

        public static IEnumerable<string> WithFullPath(this IEnumerable<string> files, string rootDirectory)
        {
            if (string.IsNullOrEmpty(rootDirectory))
                throw new ArgumentException("Root directory cannot be null or empty.", nameof(rootDirectory));
            // The argument check runs at call time, but the combining waits until enumeration;
            // Path.Combine returns a rooted file path unchanged.
            return files.Select(file => Path.Combine(rootDirectory, file));
        }

        /// <summary>
        /// Returns the files that match none of the filters, not the ones that match; null or empty
        /// filters return the input untouched.
        /// </summary>
        public static IEnumerable<string> FilterFiles(this IEnumerable<string> files, IReadOnlyCollection<string> filters)
        {
            if (filters == null || filters.Count == 0)
            {
                return files;
            }

            // A trailing '*' is tested before a leading one: "obj*" becomes a prefix test for
            // "obj", "*.tmp" a suffix test for ".tmp", and "Main.xaml" an exact test.
            var parsedFilters = filters.Select(ei => new Tuple<FilterType, string>(GetFilterType(ei), ei.Trim(new[] { '*' })));

            var result = new List<string>();

            // Files are enumerated here and copied into a list, so later changes to the source do
            // not change the result.
            result.AddRange(files.Where(file => !parsedFilters.Any(filter => IsFilterMatch(file, filter))));

            return result.AsReadOnly();
        }

        private static FilterType GetFilterType(string filter)
        {
            // A lone "*" lands here and trims to an empty prefix, which every file starts with, so
            // it excludes every file.
            if (filter.EndsWith("*"))
            {
                return FilterType.StartsWith;
            }

            if (filter.StartsWith("*"))
            {
                return FilterType.EndsWith;
            }

            return FilterType.ExactMatch;
        }

        private static bool IsFilterMatch(string target, Tuple<FilterType, string> filter)
        {
            switch (filter.Item1)
            {
                case FilterType.StartsWith:
                    return target.StartsWith(filter.Item2, StringComparison.InvariantCultureIgnoreCase);

                case FilterType.EndsWith:
                    return target.EndsWith(filter.Item2, StringComparison.InvariantCultureIgnoreCase);

                case FilterType.ExactMatch:
                    return string.Equals(target, filter.Item2, StringComparison.InvariantCultureIgnoreCase);

                default:
                    throw new ArgumentOutOfRangeException(nameof(filter.Item1), "Unknown filter type.");
            }
        }
    }
}
