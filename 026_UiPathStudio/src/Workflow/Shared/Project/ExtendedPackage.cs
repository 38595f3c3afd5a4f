using System.Collections.Generic;

using UiPath.NuGet;

namespace UiPath.Studio.Workflow.Shared.Project
{
    public struct ExtendedPackage
    {
        public Package Package { get; init; }
        public string FullPath { get; init; }
        /// <summary>
        /// Each entry names a library, its target framework and a type string, as tuples.
        /// </summary>
        public List<(string LibraryName, string TargetFrameworkName, string Type)> Dependencies { get; init; }
        public List<string> Assemblies { get; init; }
    }
}
