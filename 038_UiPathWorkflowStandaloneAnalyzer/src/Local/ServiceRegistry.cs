using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Studio.Analyzer;
using UiPath.Studio.Contracts;

namespace UiPath.Workflow.StandaloneAnalyzer.Local;

/// <summary>
/// The in-process analyzer: its sessions, their load contexts and the rule loader.
/// </summary>
internal static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IRuleLoader, RuleLoader>(RegistrationType.Transient);
        serviceLocator.RegisterType<ILocalAnalyzerContext, LocalAnalyzerContext>(RegistrationType.Transient);
        serviceLocator.RegisterType<LocalAnalyzerSession>(RegistrationType.Transient);
    }
}
