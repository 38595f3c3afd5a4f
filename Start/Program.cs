using UiPath.Packaging.E2ETracing;
using UiPath.Studio.App.CommandLine;
using UiPath.Studio.App.Logging;
using UiPath.Studio.App.Wrappers;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.CommandLine;

public static partial class Program
{
    public static async Task<int> Main(string[] args)
    {
        // The program's log (part 034): Studio.NLog.config beside the start, a file named after the start.
        StudioLogManager.Initialize(typeof(Program).Assembly.GetName().Name);
        // The run's end-to-end tracing scope (part 010).
        await using var tracing = MainE2EScope.Create();
        using var serviceLocator = CreateServiceLocator();
        var result = await serviceLocator.ResolveType<ICommandLineService>().TryExecute(args);
        if (!string.IsNullOrEmpty(result.Message))
        {
            Console.WriteLine(result.Message);
        }

        return result.ExitCode;
    }

    /// <summary>
    /// Builds the service locator the way the standalone factories do, with the command line and its verbs.
    /// </summary>
    public static IServiceLocator CreateServiceLocator()
    {
        var serviceLocator = App.ServiceLocator.ServiceLocator.New();
        ConsoleWrapper.Register(serviceLocator);
        serviceLocator.RegisterType<IEnvironment, EnvironmentWrapper>();
        App.CommandLine.ServiceRegistry.Register(serviceLocator);
        serviceLocator.ResolveType<ICommandLineService>().Register(new AnalyzeCommandLineHandler());
        RegisterPackagerVerbs(serviceLocator);
        return serviceLocator;
    }

    /// <summary>The verbs of the standalone packager (PackagerVerbs.cs): pack, restore, publish.</summary>
    static partial void RegisterPackagerVerbs(IServiceLocator serviceLocator);
}
