/*
 * Sets up the service locator for running the analyzer outside Studio. Each interface is first
 * bound to a local implementation. The registries of the compiler host, the JIT compiler,
 * entities, web service generation, coded workflow, package info and the local analyzer module
 * then add their own bindings. Several of the bindings here feed the rules config flow: the file
 * system, the rule processor and the governance serializer used by the two converters, the
 * converters themselves keyed by file type, and the session factory. RegisterStandalone has to run
 * before those services are resolved.
 */
using System.IO.Abstractions;
using UiPath.NuGet;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;
using UiPath.Workflow.StandaloneAnalyzer;
using UiPath.Project;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Workflow.Shared.Logging;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service;
using UiPath.Studio.Governance.RoboticsOps.Services;
using UiPath.Analyzer.Shared.Governance.Services;
using UiPath.Studio.Governance.Services;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Workflow.Shared.Project.ProjectTypes;
using UiPath.Studio.App.Desktop.NoOpImplementations;
using UiPath.Studio.Workflow.Shared.FileSystem;
using UiPath.Project.Deploy;
using UiPath.Project.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;
using UiPath.Studio.AssemblyCompilerHost.Configuration;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.JitAssemblyCompiler.Services;
using UiPath.Studio.WebServiceRepair.Services;
using UiPath.Studio.Analytics;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.App.Processes;
using UiPath.Studio.App.Wrappers;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.Workflow.Shared.GeneratedAssemblies;
using UiPath.Studio.AssemblyCompilerHost.Utilities;
using UiPath.Studio.Platform.PackageInfo.Configuration;
using UiPath.Studio.Entities;
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Workflow.StandaloneAnalyzer.Local;
using UiPath.WebService.AssemblyGeneration;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal static class ServiceRegistry
{
    /// <summary>
    /// Only adds registrations to the given locator; it neither resolves anything nor returns a
    /// value.
    /// </summary>
    public static void RegisterStandalone(IServiceLocator serviceLocator) 
    {
        //register local implementation for filesystem
        serviceLocator.RegisterType<IFileSystem, FileSystem>();
        
        // register package manager service
        serviceLocator.RegisterType<IPackageManager, PackageManager>();
        serviceLocator.RegisterType<IProjectRestoreService, ProjectRestoreService>();

        // Studio workflow project repository
        serviceLocator.RegisterType<IWorkflowProjectRepository, WorkflowProjectRepository>();
        
        //register local implementation for outputlogger
        serviceLocator.RegisterType<IOutputLoggerService, IRedirectingOutputLoggerService, RedirectingOutputLoggerService>();
        
        serviceLocator.RegisterType<UiPath.Studio.Contracts.ActivitiesGenerator.IWebServiceFileManager,
            WebServiceFileManager>();
        
        // register local implementation for webservice manager
        serviceLocator.RegisterType<IWebServiceManager, WebServiceManager>();
        
        // register local implementation for Project service
        serviceLocator.RegisterType<IWorkflowAnalyzerProject, WorkflowAnalyzerProject>();
        
        //register local implementation for standalone analyzer service
        serviceLocator.RegisterType<IWorkflowAnalyzerService, StandaloneAnalyzerService>();

        //specific Studio serrvices
        serviceLocator.RegisterType<IProjectPackageManager, ProjectPackageManager>();

        // register governance services
        serviceLocator.RegisterType<IRuleProcessor, AnalyzerRulesProcessor>();
        // Named registrations keyed by the RulesConfigFileType text. RulesConfigSessionFactory
        // resolves a converter with the same type.ToString() key, so renaming an enum member or
        // changing a key here breaks that lookup for the matching file type. The AutomationOps
        // converter relies on the IRuleProcessor bound just above.
        serviceLocator.RegisterNamedType<IRulesConfigConverter, AutomationOpsGovernanceRulesConfigConverter>(RulesConfigFileType.AutomationOps.ToString());
        serviceLocator.RegisterNamedType<IRulesConfigConverter, StudioGovernanceRulesConfigConverter>(RulesConfigFileType.Studio.ToString());
        // register governance services
        serviceLocator.RegisterType<IProfile, StandaloneAnalyzerProfile>();
        // Used by StudioGovernanceRulesConfigConverter, which loads Studio governance data through
        // this serializer.
        serviceLocator.RegisterType<IGovernanceSerializer, GovernanceJsonSerializer>();
        // The factory's IFileSystem dependency comes from the FileSystem binding at the top of
        // this method. The temp rules files it creates go through that same file system.
        serviceLocator.RegisterType<IRulesConfigSessionFactory, RulesConfigSessionFactory>();

        //register local implementation for ProcessService
        serviceLocator.RegisterType<IProcessService, ProcessService>();
        // Registered with RegistrationType.Instance, unlike the other bindings here, which use the
        // locator's default registration type.
        serviceLocator.RegisterType<UiPath.Studio.Contracts.IProcess, ProcessWrapper>(RegistrationType.Instance);
        serviceLocator.RegisterType<ILoadingFormService, NoOpLoadingFormService>();
        serviceLocator.RegisterType<UiPath.Studio.Contracts.ActivitiesGenerator.IWebServiceFileManager,
            WebServiceFileManager>();

        // register DetachedProjectModelResolver
        UiPath.Studio.Workflow.Shared.Project.ProjectTypes.ServiceRegistry.RegisterDetachedProjectModel(serviceLocator);
        
        // register IExtendedFileSystemWrapper
        serviceLocator.RegisterType<IExtendedFileSystemWrapper, NoOpExtendedFileSystemWrapper>();
        
        UiPath.Studio.AssemblyCompilerHost.Configuration.ServiceRegistry.RegisterHostServices(serviceLocator, null, false);
        UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.RegisterNonCollectibleGenerators(serviceLocator);

        serviceLocator.RegisterType<IJitAssemblyShellService, JitAssemblyShellService>();
        serviceLocator.RegisterType<IGlobalVariablesShellService, GlobalVariablesShellService>();
        serviceLocator.RegisterType<IGeneratedAssembliesShellService, GeneratedAssembliesShellService>();
        serviceLocator.RegisterType<IDesignTimeBuildShellService, StandaloneDesignTimeBuildShellService>();

        serviceLocator.RegisterType<ICollectibleAssemblyRepository, NoOpCollectibleAssemblyRepository>();

        serviceLocator.RegisterType<ISettingsLoader, UiPath.Project.ProjectSettings.SettingsReader>();

        serviceLocator.RegisterType<ITelemetryProvider, NoOpTelemetryProvider>();

        serviceLocator.RegisterType<IAppDomain, AppDomainWrapper>();

        UiPath.Studio.Entities.ServiceRegistry.Register(serviceLocator);
        UiPath.Studio.Entities.ServiceRegistry.RegisterProjectServices(serviceLocator);
        UiPath.WebService.AssemblyGeneration.ServiceRegistry.Register(serviceLocator);
        UiPath.Studio.CodedWorkflow.Shared.ServiceRegistry.Register(serviceLocator, false);
        UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.Register(serviceLocator);

        UiPath.Studio.AssemblyCompilerHost.Utilities.ServiceRegistry.RegisterPortableFileSystem(serviceLocator);

        UiPath.Studio.Platform.PackageInfo.Configuration.ServiceRegistry.Register(serviceLocator);
        // The local analyzer module's registry is called last of all.
        UiPath.Workflow.StandaloneAnalyzer.Local.ServiceRegistry.Register(serviceLocator);
    }
}
