/*
 * Declares repair of package bindings metadata from a project path and assembly paths.
 */
namespace UiPath.WorkflowCompiler.Bindings.Services;

public interface IPackageBindingsMetadataRepairService
{
    void Repair(string projectPath, string[] assembliesPaths);
}
