using UiPath.Studio.App.Analytics;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.Contracts;
using UiPath.Studio.ProjectPackager.Publish.Services;

namespace UiPath.Studio.CommandLine;

public static partial class Program
{
    /// <summary>
    /// Until part 029's ServiceRegistry compiles (then PackagerVerbs.cs takes over): the publish verb
    /// alone, over the push service with the registrations ServiceRegistry.RegisterLightPublishServices makes.
    /// </summary>
    static partial void RegisterPackagerVerbs(IServiceLocator serviceLocator)
    {
        var publisher = new Lazy<IServiceLocator>(() =>
        {
            var publishLocator = App.ServiceLocator.ServiceLocator.New();
            publishLocator.RegisterType<IPerformanceLog, PerformanceLogNoOp>();
            publishLocator.RegisterType<IProjectPushService, ProjectPushService>();
            publishLocator.RegisterType<INuGetPackageUploader, NuGetPackageUploader>();
            Orchestrator.Feeds.ServiceRegistry.RegisterCore(publishLocator);
            return publishLocator;
        });
        serviceLocator.ResolveType<ICommandLineService>()
            .Register(new PublishCommandLineHandler(() => publisher.Value.ResolveType<IProjectPushService>()));
    }
}
