/*
 * Registers the in-process analyzer's services with the locator; the rule loader, load context and
 * session are transient, so each resolution builds a new one.
 */
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Studio.Analyzer;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.Studio.Workflow.Shared.Validation;

namespace UiPath.Workflow.StandaloneAnalyzer.Local;

/// <summary>
/// The in-process analyzer: its sessions, their load contexts, the rule loader and the workflows' validation.
/// </summary>
internal static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IRuleLoader, RuleLoader>(RegistrationType.Transient);
        // A context is unloaded when disposed, so each session needs one of its own.
        serviceLocator.RegisterType<ILocalAnalyzerContext, LocalAnalyzerContext>(RegistrationType.Transient);
        serviceLocator.RegisterType<LocalAnalyzerSession>(RegistrationType.Transient);
        // These two use the locator's default registration type.
        serviceLocator.RegisterType<ILightValidationService, LightValidationService>();
        serviceLocator.RegisterType<IErrorSourceFactoryService, ErrorSourceFactoryService>();
    }
}
