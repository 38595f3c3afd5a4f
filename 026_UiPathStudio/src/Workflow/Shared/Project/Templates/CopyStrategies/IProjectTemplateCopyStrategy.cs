/*
 * Strategy for copying a project template to a path through the extended file system.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.Workflow.Shared.Project.Templates.CopyStrategies;

public interface IProjectTemplateCopyStrategy
{
    void Copy(IExtendedFileSystem fileSystem, IProjectTemplate temptate, string projectTemplatePath);
}
