/*
 * Data shapes that pair one design package with its runtime packages, grouped as a list of
 * mappings.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Packaging
{
    public struct Mapping
    {
        public ProjectPackage DesignPackage { get; set; }
        public IList<ProjectPackage> RuntimePackages { get; set; }
    }

    public struct RuntimeMappings
    {
        public IList<Mapping> Mappings { get; set; }
    }

}
