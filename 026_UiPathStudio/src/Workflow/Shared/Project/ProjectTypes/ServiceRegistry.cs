/*
 * Registers the types a detached project model needs: the background file-system enumerator behind
 * its interface, the shared model context, then the model itself.
 */
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.App.FileSystem.Interfaces;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Project.ProjectTypes
{
    public static class ServiceRegistry
    {
        public static void RegisterDetachedProjectModel(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IFileSystemBackgroundEnumerator, FileSystemBackgroundEnumerator>();
            serviceLocator.RegisterType<WorkflowProjectModelContext>();
            serviceLocator.RegisterType<DetachedProjectModel>();
        }
    }
}
