/*
 * UiPath.Studio.Forms.Shared: the part of the forms designer that a pack calls (023 FormsPackProcessor,
 * registered by 023 ServiceRegistry). The forms designer, its form files and their runtime format are
 * not in the repo, so this is a plain stand-in: the repository holds the project and package folders
 * it is given, and the runtime info generated from them lists no forms, so a pack adds no forms tag
 * and writes no runtime file.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Forms.Shared.Services;
using UiPath.Studio.Forms.Shared.Services.Interfaces;

namespace UiPath.Studio.Forms.Shared;

public static class ServiceRegistry
{
    public static void RegisterServices(IServiceLocator serviceLocator)
    {
        // Also gives FormsFolderSource.Factory, which the pack processor takes.
        serviceLocator.RegisterType<FormsFolderSource>(RegistrationType.Instance);
        serviceLocator.RegisterType<IFormsRuntimeInfoGeneratorService, FormsRuntimeInfoGeneratorService>();
    }
}
