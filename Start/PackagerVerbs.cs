using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.ProjectPackager.Packager.Services;

namespace UiPath.Studio.CommandLine;

public static partial class Program
{
    /// <summary>
    /// The packager's verbs, over the standalone packager's own services (part 029): pack and
    /// restore on a locator that ServiceRegistry.RegisterStandalone fills on first use, publish
    /// through ProjectPackagerServiceFactory.
    /// </summary>
    static partial void RegisterPackagerVerbs(IServiceLocator serviceLocator)
    {
        var packager = new Lazy<IServiceLocator>(() =>
        {
            var packagerLocator = App.ServiceLocator.ServiceLocator.New();
            ProjectPackager.ServiceRegistry.RegisterStandalone(packagerLocator);
            return packagerLocator;
        });
        var commandLine = serviceLocator.ResolveType<ICommandLineService>();
        commandLine.Register(new PackCommandLineHandler(() => packager.Value.ResolveType<IProjectPackagerService>()));
        commandLine.Register(new RestoreCommandLineHandler(() => packager.Value.ResolveType<IProjectPackagerService>()));
        commandLine.Register(new PublishCommandLineHandler(ProjectPackagerServiceFactory.CreateStandalonePublishService));
    }
}
