/*
 * Declares how to resolve, from a project directory, the paths of design-time build output and its
 * cache file, the generated services and objects files, the execution install folder and
 * connection helpers. It also returns the cache path paired with design-time assembly info.
 */
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowDirectoryProviderService
{
    string GetDesignTimeBuildDirectory(string projectDirectory);
    string GetDesignTimeBuildCacheFile(string projectDirectory);
    (string cachePath, DesignTimeAssemblyInfo assemblyInfo) GetDesignTimeBuildAssemblyInfo(string projectDirectory);
    string GetCodedWorkflowServicesPath(string projectDirectory);
    string GetCodedWorkflowObjectsPath(string projectDirectory);
    string GetExecutionInstallDirectory(string projectDirectory);
    /// <summary>
    /// Takes only the project directory, like every other member here.
    /// </summary>
    string GetGeneratedContentDirectoryDirectory(string projectDirectory);
    string GetExtensionsRunWorkflowPath(string projectDirectory);
    string GetConnectionsManagerPath(string projectDirectory);
    string GetConnectionsFactoryPath(string projectDirectory);
}
