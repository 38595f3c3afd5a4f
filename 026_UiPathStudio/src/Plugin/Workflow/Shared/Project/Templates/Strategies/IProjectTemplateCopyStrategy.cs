/*
 * Strategy for copying a project template at a given path through the supplied extended file
 * system.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.FileSystem;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project.Templates.Strategies
{
    public interface IProjectTemplateCopyStrategy
    {
        void Copy(IExtendedFileSystem fileSystem, IProjectTemplate temptate, string projectTemplatePath);
    }
}
