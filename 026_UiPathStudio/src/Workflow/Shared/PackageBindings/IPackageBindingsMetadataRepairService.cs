/*
 * Repairs package bindings metadata for a project path, using the given assembly paths.
 */
namespace UiPath.Studio.Workflow.Shared.PackageBindings
{
    public interface IPackageBindingsMetadataRepairService
    {
        void Repair(string projectPath, string[] assembliesPaths);
    }
}
