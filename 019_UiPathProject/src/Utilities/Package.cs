/*
 * Holds a package identifier and its version string as plain settable properties.
 */
using System.Collections.Immutable;
using UiPath.Project.Utilities;

namespace UiPath.Project.Utilities
{
    public sealed class Package
    {
        public string Id { get; set; }
        public string Version { get; set; }
    }
}
