/*
 * Rewrites a package-to-version dependency map: subclasses name packages to drop and packages to
 * add, and Apply removes the first, then adds or upgrades the second, preferring versions from an
 * optional map of available packages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared;

namespace UiPath.Project.ProjectData
{
    public abstract class DepedencyMigration
    {
        public DepedencyMigration(Dictionary<string, string> availablePackages = null)
        {
            _availablePackages = availablePackages ?? new Dictionary<string, string>(StringComparer.InvariantCulture);
        }
        protected abstract Dictionary<string, string> PackagesToAdd { get; }
        protected abstract HashSet<string> PackagesToRemove { get; }
        private Dictionary<string, string> _availablePackages {get;set;}
        /// <summary>
        /// Transforms the initial dependencies dictionary, by removing and adding packages
        /// </summary>
        public Dictionary<string, string> Apply(Dictionary<string, string> oldDepedencies)
        {
            // An empty input is replaced by the available packages whose names start with "UiPath"
            // and end with "Activities".
            oldDepedencies = oldDepedencies.Any() ? oldDepedencies : _availablePackages.Where(p => p.Key.StartsWithOrdinal("UiPath") && p.Key.EndsWithOrdinal("Activities")).ToDictionary(p => p.Key, p => p.Value);
            var dict = new Dictionary<string, string>(oldDepedencies, StringComparer.InvariantCulture);
            // Enumerates the original map while removing from the copy, so the collection being
            // iterated is never modified.
            foreach (var key in oldDepedencies.Keys)
            {
                if (PackagesToRemove.Contains(key))
                {
                    dict.Remove(key);
                }
            }

            foreach (var item in PackagesToAdd)
            {
                // if the package is already inside the dependencies dictionary, check if its version is
                // bigger than the new version of the package
                if (dict.Keys.Contains(item.Key))
                {
                    // An existing entry is only raised: existing "1.2.0" with "1.3.0" to add
                    // becomes "1.3.0", while "2.0.0" stays; if either version fails to parse, the
                    // old value stays.
                    if (ProjectVersion.TryParse(dict[item.Key], out var oldProjectVersion) &&
                        ProjectVersion.TryParse(item.Value, out var newProjectVersion) &&
                        oldProjectVersion < newProjectVersion)
                    {
                        dict[item.Key] = item.Value;
                    }

                    continue;
                }

                _availablePackages.TryGetValue(item.Key, out var packageVersion);
                // A package not yet present takes the available version when one is listed,
                // otherwise the version from PackagesToAdd.
                dict[item.Key] = packageVersion ?? item.Value;
            }

            return dict;
        }
    }
}
