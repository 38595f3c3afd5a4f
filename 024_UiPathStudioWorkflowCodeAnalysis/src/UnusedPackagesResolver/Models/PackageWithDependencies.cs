using System.Collections.Generic;

namespace UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver.Models
{
    /// <summary>
    /// A project dependency and the paths of the assemblies it brings.
    /// </summary>
    public sealed class PackageWithDependencies
    {
        public string Name { get; set; }

        public IReadOnlyCollection<string> Assemblies { get; set; }
    }
}
