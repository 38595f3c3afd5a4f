/*
 * Registers the command-line context, its JSON serializer and the command-line service as the
 * implementations of their interfaces in the given service locator.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.CommandLine;

public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<ICommandLineExecutionContext, CommandLineExecutionContext>();
        serviceLocator.RegisterType<ICommandLineExecutionContextSerializer, CommandLineExecutionContextSerializer>();
        serviceLocator.RegisterType<ICommandLineService, CommandLineService>();
    }
}
