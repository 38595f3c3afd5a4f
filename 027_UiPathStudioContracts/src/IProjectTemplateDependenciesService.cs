namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Provides the correct version of a dependency depending on the target framework.
    /// </summary>
    public interface IProjectTemplateDependenciesService
    {
        string TryGetDependencyVersion(string packageId, bool preview, UiPath.Shared.TargetFramework? targetFramework);
    }
}
