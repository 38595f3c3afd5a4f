/*
 * Holds one package dependency's state: its id, requested range, resolution state, resolved and
 * minimum versions, platform flag and missing-dependency flag.
 */
namespace UiPath.Studio.Contracts.Interfaces
{
    public sealed class PackageDependencyState
    {
        public string Id { get; set; }
        public string VersionRange { get; set; }
        public PackageDependencyResolvedState State { get; set; }
        public string ResolvedVersion { get; set; }
        public string MinVersion { get; set; }
        public bool IsNetCorePlatformPackage { get; set; }
        public bool HasMissingDependencies { get; set; }
    }
}
