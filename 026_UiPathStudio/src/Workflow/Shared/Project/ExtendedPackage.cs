using System.Collections.Generic;

using UiPath.NuGet;

namespace UiPath.Studio.Workflow.Shared.Project
{
    public struct ExtendedPackage
    {
        public Package Package { get; init; }
        public string FullPath { get; init; }
        /// <summary>
        /// Each dependency as its id, the version range asked for and the version restored (null when unresolved).
        /// </summary>
        public List<(string Id, string VersionRange, string Version)> Dependencies { get; init; }
        public List<string> Assemblies { get; init; }
    }
}
