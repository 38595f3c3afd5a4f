/*
 * Fills a dependency-injection container for the project packager. RegisterStandalone adds the
 * full set of services for running the packager by itself, and RegisterNonStandalone adds a
 * smaller set, choosing console-specific triggers and bindings services when the profile says
 * console. Both paths share private helpers for triggers, bindings and publish services, and
 * RegisterStandalone also calls RegisterCommon. RegisterCommon maps the compiler, preprocessor,
 * packager, descriptor and pack-processor services and loads the bundled data service assemblies
 * into the default load context. Several dependencies are registered as Func factories that read
 * the database query service from IPackagerDatabaseSessionFactory only when they are invoked, so a
 * missing session fails at use, not at registration.
 */
using System;
using System.IO.Abstractions;
using System.Runtime.Loader;
using JetBrains.Annotations;
using UiPath.AssemblySigning;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Project.Deploy;
using UiPath.RestAPI;
using UiPath.Shared;
using UiPath.Studio.Analytics;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.App.Analytics;
using UiPath.Studio.App.Desktop.NoOpImplementations;
using UiPath.Studio.App.Processes;
using UiPath.Studio.App.Publish.Services;
using UiPath.Studio.App.Publish.Services.Interfaces;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.App.Wrappers;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.DataBaseServer.Services;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Services;
using UiPath.Studio.Orchestrator.Common.Services;
using UiPath.Studio.Platform.PackageInfo.Models;
using UiPath.Studio.Platform.PackageInfo.Services;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Contracts.Publish.Interfaces;
using UiPath.Studio.Plugin.Workflow.LocalTriggers.Transforms;
using UiPath.Studio.ProjectCleanup;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectCompiler.Services;
using UiPath.Studio.ProjectPackager.Coverage;
using UiPath.Studio.ProjectPackager.Packager.PackageDescriptor;
using UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Files;
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Performance;
using UiPath.Studio.ProjectPackager.Publish;
using UiPath.Studio.ProjectPackager.Publish.DataBaseAccess.AppService;
using UiPath.Studio.ProjectPackager.Publish.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Filters;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.ProjectPackager.Services;
using UiPath.Studio.ProjectPackager.Standalone;
using UiPath.Studio.ProjectPackager.Wrappers;
using UiPath.Studio.ProjectPreprocessor;
using UiPath.Studio.ProjectPreprocessor.Services;
using UiPath.Studio.Shared.Services;
using UiPath.Studio.WebServiceRepair.Services;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver;
using UiPath.Studio.Workflow.Shared.Analytics;
using UiPath.Studio.Workflow.Shared.DataVariation;
using UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;
using UiPath.Studio.Workflow.Shared.DataVariation.Workflow;
using UiPath.Studio.Workflow.Shared.DynamicTestData;
using UiPath.Studio.Workflow.Shared.EntryPoints;
using UiPath.Studio.Workflow.Shared.Execution;
using UiPath.Studio.Workflow.Shared.FileSystem;
using UiPath.Studio.Workflow.Shared.GeneratedAssemblies;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Logging;
using UiPath.Studio.Workflow.Shared.Mocks;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;
using UiPath.Studio.Workflow.Shared.ProjectCleanup;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.Studio.Workflow.Shared.Testing;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.WorkflowAnalyzer;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;
using UiPath.TriggersProcessor.LocalTriggers.Transforms;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service;
using UiPath.Workflow.Operations.Handling;
using UiPath.Workflow.Operations.Serializer.Services;
using UiPath.WorkflowCompiler.Bindings.Common;
using UiPath.WorkflowCompiler.Bindings.Services;
using UiPath.WorkflowCompiler.Core.Services;
using UiPath.WorkflowProcessor.Common;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Preprocessing;
using UiPath.WorkflowProcessor.Common.Services;
using UiPath.WorkflowProcessor.Common.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager
{
    /// <summary>
    /// Holds no state of its own: each method only adds registrations to the locator passed in, so
    /// the caller's order of calls decides which registrations come before others.
    /// </summary>
    public static class ServiceRegistry
    {

        /// <summary>
        /// Registers everything the packager needs when run alone, including RegisterCommon partway
        /// through; passThroughNLogConfig is used only by the host services registration below and
        /// defaults to null.
        /// </summary>
        public static void RegisterStandalone([NotNull] IServiceLocator serviceLocator,
            string passThroughNLogConfig = null)
        {
            // Commmon services that cannot be shared via enviroinment because nuget
            serviceLocator.RegisterType<IFileSystem, FileSystem>();
            // Package manager and restore service come first among the core services; the concrete
            // ProjectRestoreService is registered again further down as a transient type of its
            // own, so it can be resolved without going through the interface.
            serviceLocator.RegisterType<IPackageManager, PackageManager>();
            serviceLocator.RegisterType<IProjectRestoreService, ProjectRestoreService>();
            serviceLocator.RegisterType<ILoadingFormService, NoOpLoadingFormService>();
            // The three-type-argument form maps both ITelemetryProvider and
            // ITelemetryProviderExtended to the same no-op implementation type, so neither
            // interface produces real telemetry here.
            serviceLocator.RegisterType<ITelemetryProvider, ITelemetryProviderExtended, NoOpTelemetryProvider>();
            serviceLocator.RegisterType<IUserMessageService, LoggerUserMessageService>();
            // Output logging is exposed through two interfaces backed by one redirecting
            // implementation type.
            serviceLocator.RegisterType<IOutputLoggerService, IRedirectingOutputLoggerService, RedirectingOutputLoggerService>();
            ConsoleWrapper.Register(serviceLocator);

            serviceLocator.RegisterType<IProfile, PackagerProfile>();
            serviceLocator.RegisterType<ITemplateService, StandaloneTemplateService>();

            // A no-op collectible assembly repository is paired with the non-collectible
            // generators registered just below.
            serviceLocator.RegisterType<ICollectibleAssemblyRepository, NoOpCollectibleAssemblyRepository>();
            serviceLocator.RegisterType<IWebServiceFileManager, WebServiceFileManager>();

            UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.RegisterNonCollectibleGenerators(serviceLocator);

            // The NLog configuration passed to RegisterStandalone is forwarded unchanged to the
            // host services registration here.
            UiPath.Studio.AssemblyCompilerHost.Configuration.ServiceRegistry.RegisterHostServices(serviceLocator, passThroughNLogConfig, false);
            UiPath.Studio.Workflow.Shared.Project.ProjectTypes.ServiceRegistry.RegisterDetachedProjectModel(serviceLocator);

            // Only the "Tests" key is mapped here, to QAProjectVersionService; the "Process",
            // "Library" and "Objects" keys are mapped to ProjectVersionService in RegisterCommon.
            serviceLocator.RegisterNamedType<IProjectVersionService, QAProjectVersionService>("Tests");

            serviceLocator.RegisterType<IPublishEventsService, PublishEventsService>();
            // 'Remove Unused Dependencies' is an Activity Studio feature, and is therefore never run by the packager
            serviceLocator.RegisterInstance<Func<IPublishRemoveUnusedDependenciesService>>(() => null);

            // Triggers services are registered through the same helper that RegisterNonStandalone
            // uses on the console path, so both paths get the same triggers setup.
            RegisterStandaloneTriggersServices(serviceLocator);
            serviceLocator.RegisterType<ProjectRestoreService>(RegistrationType.Transient, null);
            // Like the unused-dependencies factory above, these Func registrations hand out a
            // factory whose result is null, so a consumer that invokes it gets null instead of a
            // service.
            serviceLocator.RegisterInstance<Func<IProjectStatsProvider>>(() => null);


            UiPath.Studio.ProjectCleanup.ServiceRegistry.Register(serviceLocator);
            serviceLocator.RegisterInstance<Func<IApplicationFlagsService>>(() => null);

            serviceLocator.RegisterType<IPerformanceLog, PerformanceLogNoOp>();
            serviceLocator.RegisterType<ITextExpressionClassMethods, TextExpressionWrapper>();
            // Serialization from XAML to XAML file acts differently between editions (see Bug:140491,141287,154809) and to assure project migration is functioning we register Standard serializer for all architectures
            serviceLocator.RegisterType<IWorkflowXamlWriter, WorkflowXamlSerializer>(RegistrationType.Transient);
            serviceLocator.RegisterType<IWorkflowXamlReader, WorkflowXamlSerializer>(RegistrationType.Transient);
            serviceLocator.RegisterType<IProjectWrapper, NoOpProjectWrapper>(RegistrationType.Transient);
            // One transient UnusedPackagesResolver type backs both the resolver and the references
            // analyzer interfaces.
            serviceLocator.RegisterType<IUnusedPackagesResolver, IWorkflowReferencesAnalyzer, UnusedPackagesResolver>(RegistrationType.Transient);
            serviceLocator.RegisterType<IInvalidXamlNodesFinder, InvalidXamlNodesFinder>(RegistrationType.Transient);

            RegisterStandaloneBindingsServices(serviceLocator);

            // The standalone session factory registered here is what GetDataBaseService resolves
            // later, so the Func factories below depend on this registration being present.
            serviceLocator.RegisterType<IPackagerDatabaseSessionFactory, StandaloneDatabaseSessionFactory>();
            serviceLocator.RegisterType<IAssemblySigningConfiguration, EnvironmentVariableAssemblySigningConfiguration>();

            // The database service is fetched when this outer factory runs, so a null query
            // service throws InvalidOperationException at that point; the inner lambda then just
            // returns the captured value to CleanupService.Factory.
            serviceLocator.RegisterInstance<Func<ICleanupService>>(() =>
            {
                var dbService = GetDataBaseService(serviceLocator);
                return serviceLocator
                    .ResolveType<CleanupService.Factory>().Invoke(() => dbService);
            });

            

            // Unlike the cleanup and references factories, GetDataBaseService is called inside the
            // inner lambda here, so the null check is deferred until
            // PackageBindingsGeneratorService.Factory invokes that lambda, not when the outer Func
            // is called.
            serviceLocator.RegisterInstance<Func<IPackageBindingsGeneratorService>>(() => serviceLocator.ResolveType<PackageBindingsGeneratorService.Factory>().Invoke(() => GetDataBaseService(serviceLocator)));
            // Same shape as the cleanup factory: the database service is resolved and checked once
            // when the outer factory runs, and the captured value is reused by the inner lambda.
            serviceLocator.RegisterInstance<Func<IWorkflowReferencesService>>(() =>
            {
                var dbService = GetDataBaseService(serviceLocator);
                return serviceLocator.ResolveType<WorkflowReferencesService.Factory>().Invoke(() => dbService);
            });
            // RegisterCommon also maps IProjectDependenciesProvider, to
            // ProjectDependenciesProvider; the standalone mapping below comes after this call, so
            // moving it above would change which of the two registrations is the later one.
            RegisterCommon(serviceLocator);

            serviceLocator.RegisterType<IAnalyzerResultsPackerOperations, AnalyzerResultsPacker>();

            UiPath.Studio.AssemblyCompilerHost.Utilities.ServiceRegistry.RegisterPortableFileSystem(serviceLocator);

            UiPath.Studio.Platform.PackageInfo.Configuration.ServiceRegistry.Register(serviceLocator);

            // Local assembly resolution is registered as a group: resolver, app domain wrapper,
            // the concrete provider and the resolver factory.
            serviceLocator.RegisterType<ILocalAssembliesResolver, LocalAssembliesResolver>();
            serviceLocator.RegisterType<IAppDomain, AppDomainWrapper>();
            serviceLocator.RegisterType<LocalAssembliesProvider>();
            serviceLocator.RegisterType<ILocalAssembliesResolverFactory, LocalAssembliesResolverFactory>();


            // Publish services for pushing packages are added last among the helpers, after
            // RegisterCommon has already registered the publish service and its factory.
            RegisterLightPublishServices(serviceLocator);
            // Registered after RegisterCommon on purpose, as the standalone counterpart to the
            // ProjectDependenciesProvider mapping made there.
            serviceLocator.RegisterType<IProjectDependenciesProvider, ProjectDependenciesProviderStandalone>();

            serviceLocator.RegisterType<IEntryPointsFileGenerator, EntryPointsFileGenerator>();
        }

        /// <summary>
        /// Sets up uploading and pushing a built package: ProjectPushService backs IPublisher,
        /// IProjectPushService and IAccessTokenProvider together, followed by the Orchestrator core
        /// and feeds registries and the Orchestrator config provider.
        /// </summary>
        private static void RegisterLightPublishServices(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IPublisher, IProjectPushService, IAccessTokenProvider, ProjectPushService>();
            serviceLocator.RegisterType<INuGetPackageUploader, NuGetPackageUploader>();

            UiPath.Studio.Orchestrator.Common.ServiceRegistry.RegisterCore(serviceLocator);
            UiPath.Studio.Orchestrator.Feeds.ServiceRegistry.RegisterCore(serviceLocator);

            serviceLocator.RegisterType<IOrchestratorConfigService, OrchestratorConfigServiceProvider>();
        }


        /// <summary>
        /// Registers the local database session, bindings generator, process handling and local
        /// database IPC and init services, several as transient so each resolution gets a new
        /// instance.
        /// </summary>
        private static void RegisterStandaloneBindingsServices(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<ILocalDatabaseSession, LocalDatabaseServiceSession>(RegistrationType.Transient);
            serviceLocator.RegisterType<IPackageBindingsGeneratorService, PackageBindingsGeneratorService>(RegistrationType.Transient);

            serviceLocator.RegisterType<IProcessService, ProcessService>();
            // IProcessService is registered with the default lifetime while each IProcess wrapper
            // is transient, so every resolution returns a fresh process wrapper.
            serviceLocator.RegisterType<IProcess, ProcessWrapper>(RegistrationType.Transient);

            serviceLocator.RegisterType<ILocalDataBaseIpcFactory, DataBaseLocalProxyFactory>(RegistrationType.Transient);
            serviceLocator.RegisterType<ILocalDataBaseInitService, LocalDatabaseInitService>(RegistrationType.Transient);
        }


        /// <summary>
        /// Registers triggers publishing, transform, duplicate-id and caching services plus the XML
        /// parser and generator for trigger files; called from RegisterStandalone and from the
        /// console branch of RegisterNonStandalone.
        /// </summary>
        private static void RegisterStandaloneTriggersServices(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<ILocalTriggersPublishConfigurator, StandaloneTriggersPublishConfigurator>();
            serviceLocator.RegisterType<ITriggerTransform, TriggerTransform>();
            // StandaloneWorkflowStreamProvider serves both the general and the standalone stream
            // provider interfaces.
            serviceLocator.RegisterType<IWorkflowStreamProvider, IStandaloneWorkflowStreamProvider, StandaloneWorkflowStreamProvider>();
            serviceLocator.RegisterType<IDuplicateTriggerIdService, DuplicateTriggerIdService>();
            serviceLocator.RegisterType<ITransformCacheService, TransformCacheService>();

            // Handling XML transforms is necessary:
            // - either due to assets using the Triggers.QueueTrigger type (-> we need to generate the trigger file)
            // - or due to triggers used in the processes ActivitiesUsed info that need releasing to AC (-> we need to parse the trigger file)
            serviceLocator.RegisterType<UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform.ITriggerXmlParser, UiPath.TriggersProcessor.LocalTriggers.XmlTransform.TriggerXmlParser>();
            serviceLocator.RegisterType<UiPath.TriggersProcessor.LocalTriggers.Interfaces.XmlTransform.ITriggerXmlGenerator, UiPath.TriggersProcessor.LocalTriggers.XmlTransform.TriggerXmlGenerator>();
        }

        /// <summary>
        /// Adds only the database wrapper, uploader and publisher mappings plus the
        /// profile-dependent triggers setup; it does not call RegisterCommon itself, and here
        /// IPublisher alone maps to ProjectPushService.
        /// </summary>
        public static void RegisterNonStandalone([NotNull] IServiceLocator serviceLocator, [NotNull] IProfile profile)
        {
            serviceLocator.RegisterType<IPackagerDatabaseSessionFactory, StudioDatabaseWrapper>();
            serviceLocator.RegisterType<INuGetPackageUploader, NuGetPackageUploader>();
            serviceLocator.RegisterType<IPublisher, ProjectPushService>();

            // A console profile gets the same bindings, triggers and package info registrations as
            // the standalone path; any other profile gets only a no-op triggers configurator.
            if (ProfileKeys.IsConsole(profile))
            {
                serviceLocator.RegisterType<ILocalTriggersPublishConfigurator, StandaloneTriggersPublishConfigurator>();
                RegisterStandaloneBindingsServices(serviceLocator);
                RegisterStandaloneTriggersServices(serviceLocator);
                UiPath.Studio.Platform.PackageInfo.Configuration.ServiceRegistry.Register(serviceLocator);
            }
            else
            {
                serviceLocator.RegisterType<ILocalTriggersPublishConfigurator, NoOpLocalTriggersPublishConfigurator>();
            }
        }

        /// <summary>
        /// Shared registrations for the packager pipeline: version services, compilers,
        /// preprocessors, hashing, descriptors, pack processors and data workflow generators. It
        /// loads the data service assemblies before the entity registrations, and an exception from
        /// that load escapes this method.
        /// </summary>
        public static void RegisterCommon(IServiceLocator serviceLocator)
        {
            // Version services are keyed by project-type names; these three keys share one
            // implementation type.
            serviceLocator.RegisterNamedType<IProjectVersionService, ProjectVersionService>("Process");
            serviceLocator.RegisterNamedType<IProjectVersionService, ProjectVersionService>("Library");
            serviceLocator.RegisterNamedType<IProjectVersionService, ProjectVersionService>("Objects");
            serviceLocator.RegisterType<IRobotRuntimeService, RobotRuntimeService>();
            serviceLocator.RegisterType<IStudioAssemblyInfo, StudioAssemblyInfo>();

            serviceLocator.RegisterType<IExtendedFileSystemWrapper, NoOpExtendedFileSystemWrapper>();

            // Fix the 'Newtonsoft.Json, Version=9.0.0.0' could not be found
            LoadDataServiceCoreAssemblies();

            UiPath.Studio.Entities.ServiceRegistry.Register(serviceLocator);
            UiPath.Studio.Entities.ServiceRegistry.RegisterProjectServices(serviceLocator);
            serviceLocator.RegisterType<IGeneratedAssembliesShellService, GeneratedAssembliesShellService>();
            serviceLocator.RegisterType<IJitAssemblyShellService, JitAssemblyShellService>();
            serviceLocator.RegisterType<IGlobalVariablesShellService, GlobalVariablesShellService>();
            serviceLocator.RegisterType<UiPath.Studio.JitAssemblyCompiler.CodedWorkflow.IDesignTimeBuildShellService, StandaloneDesignTimeBuildShellService>();

            UiPath.WebService.AssemblyGeneration.ServiceRegistry.Register(serviceLocator);
            UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.Register(serviceLocator);
            // The boolean passed to the coded workflow registry is forwarded as is.
            UiPath.Studio.CodedWorkflow.Shared.ServiceRegistry.Register(serviceLocator, true);

            serviceLocator.RegisterType<IProjectPublishSettingsService, PrePackPublishSettingsService>();
            serviceLocator.RegisterType<IProjectPackageManager, ProjectPackageManager>();
            
            serviceLocator.RegisterType<SignToolProvider>();
            serviceLocator.RegisterType<OsslsigncodeProvider>();
            // The two concrete signing providers are registered as types of their own just above,
            // ahead of the service behind IAssemblySigningProvider.
            serviceLocator.RegisterType<IAssemblySigningProvider, AssemblySigningService>();
            serviceLocator.RegisterType<IProjectPackagerService, IStudioProjectPackagerService,ProjectPackagerService>();
            serviceLocator.RegisterType<IProjectPreprocessorService, ProjectPreprocessorService>();
            UiPath.ActivityPreprocessor.ServiceRegistry.RegisterCommon(serviceLocator);

            serviceLocator.RegisterType<IWorkflowProjectRepository, WorkflowProjectRepository>();
            // Document preprocessing and project compilation are transient, so each resolution
            // gets a fresh instance, unlike the hashing services and compilation cache registered
            // between them.
            serviceLocator.RegisterType<IWorkflowDocumentPreprocessor, WorkflowDocumentPreprocessor>(RegistrationType.Transient);
            serviceLocator.RegisterType<IXamlHashingService, XamlHasher>();
            serviceLocator.RegisterType<ISourceFileHashingService, SourceFileHasher>();
            serviceLocator.RegisterType<IAssemblyXamlHashExtractor, AssemblyXamlHashExtractor>();
            serviceLocator.RegisterType<ICompilationCache, CompilationCache>();
            serviceLocator.RegisterType<IProjectCompilerService, ProjectCompilerService>(RegistrationType.Transient);
            // workflow references service
            serviceLocator.RegisterType<IWorkflowReferencesService, WorkflowReferencesService>();

            serviceLocator.RegisterType<IPackageDescriptorSerializer, PackageDescriptorSerializer>();
            serviceLocator.RegisterType<IPackageDescriptorGenerator, PackageDescriptorGenerator>();
            // Four descriptor file types (entry points, bindings, operate and apps) are registered
            // under the same IPackageDescriptorFile service type.
            serviceLocator.RegisterType<IPackageDescriptorFile, EntryPointsFile>();
            serviceLocator.RegisterType<IPackageDescriptorFile, BindingsFile>();
            serviceLocator.RegisterType<IPackageDescriptorFile, OperateFile>();
            serviceLocator.RegisterType<IPackageDescriptorFile, AppsFile>();

            // PublishService backs both the buildable and the plain publish interfaces and is
            // transient, as is the factory registered below.
            serviceLocator.RegisterType<IBuildablePublishService, IPublishService, PublishService>(RegistrationType.Transient);

            serviceLocator.RegisterType<IPackageBindingsMetadataRepairService, PackageBindingsMetadataRepairService>();

            serviceLocator.RegisterType<IPublishServiceFactory, PublishServiceFactory>(RegistrationType.Transient);
            serviceLocator.RegisterType<IProjectFilesProvider, PublishCompilationWorkflowProvider>();
            serviceLocator.RegisterType<IProjectPackagerRepairService, ProjectPackagerRepairService>();

            serviceLocator.RegisterType< BindingsFilesGenerator>();

            // Pack processors are keyed by "Library", "Process", "Tests" and "Template", each
            // transient; the "Objects" key gets a validation service but no pack processor in
            // these lines.
            serviceLocator.RegisterNamedType<IPublishValidationService, ObjectsPublishValidationService>("Objects");
            serviceLocator.RegisterNamedType<IPackProcessor, LibraryPackProcessor>("Library", RegistrationType.Transient);
            serviceLocator.RegisterNamedType<IPackProcessor, ProcessPackProcessor>("Process", RegistrationType.Transient);
            serviceLocator.RegisterNamedType<IPackProcessor, TestsPackProcessor>("Tests", RegistrationType.Transient);
            serviceLocator.RegisterNamedType<IPackProcessor, TemplatePackProcessor>("Template", RegistrationType.Transient);
                        
            serviceLocator.RegisterType<IExcludedFilesFilterService, ExcludedFilesFilterService>(RegistrationType.Transient);
            serviceLocator.RegisterType<IMockingSettingsReader, MockingSettingsReader>(RegistrationType.Transient);
            serviceLocator.RegisterType<IDataVariationMetadataReader, DataVariationMetadataReader>(RegistrationType.Transient);

            serviceLocator.RegisterType<IZipFileService, ZipFileService>();
            // The append session is transient, so each resolution yields its own session over a
            // package, while the zip service above uses the default lifetime.
            serviceLocator.RegisterType<INugetPackageAppendSession, NugetPackageAppendSession>(RegistrationType.Transient);

            serviceLocator.RegisterType<IPackageArchiveReader, PackageArchiveReaderWrapper>(RegistrationType.Transient);
            
            // Coverage
            serviceLocator.RegisterType<ICoverageMergeWorkflowFactory, CoverageMergeWorkflowFactory>();

            // Performance testing 
            serviceLocator.RegisterType<IPerformanceTestingWorkflowFactory,PerformanceTestingWorkflowFactory>();

            // IDataWorkflowGenerator is registered by more than one generator type, each also
            // reachable through its own specific interface.
            serviceLocator.RegisterType<IDataWorkflowGenerator, IEntitiesDataWorkflowGenerator, EntitiesDataWorkflowGenerator>();
            serviceLocator.RegisterType<IDataWorkflowGenerator, ITestDataQueueWorkflowGenerator, TestDataQueueWorkflowGenerator>();
            serviceLocator.RegisterType<IDataWorkflowGenerator, ITestDataQueueWorkflowGenerator, TestDataQueueWorkflowGenerator>();
            serviceLocator.RegisterType<IWorkflowGeneratorRepositoryService, WorkflowGeneratorRepositoryService>();

            serviceLocator.RegisterType<IRuntimeDependencyService, RuntimeDependencyService>();
            serviceLocator.RegisterType<IRuntimeMappingReader, RuntimeMappingReader>();
            serviceLocator.RegisterType<ITestCasesMetadataBuilder, TestCasesMetadataBuilder>(RegistrationType.Transient);

            // Pack processor wrapper services and the workflow compiler core are registered last,
            // followed by the non-standalone dependency provider that RegisterStandalone maps
            // again after this method returns.
            PackProcessorServiceRegistry.RegisterWrapperServices(serviceLocator);
            UiPath.WorkflowCompiler.Core.ServiceRegistry.Register(serviceLocator);
            serviceLocator.RegisterType<IProjectDependenciesProvider, ProjectDependenciesProvider>();
        }

        /// <summary>
        /// Resolves the session factory each time it is called and returns its QueryService,
        /// throwing InvalidOperationException when that is null; the Func factories in
        /// RegisterStandalone call it lazily.
        /// </summary>
        private static IDataBaseQueryService GetDataBaseService(IServiceLocator serviceLocator)
        {
            var dbService = serviceLocator.ResolveType<IPackagerDatabaseSessionFactory>().QueryService;

            if (dbService == null)
            {
                throw new InvalidOperationException("Packager create database session: database service is not initialized");
            }

            return dbService;
        }


        /// <summary>
        /// Reads package info for the bundled UiPath.DataService.Core package at the portable
        /// target framework and loads each listed file into the default AssemblyLoadContext.
        /// </summary>
        private static void LoadDataServiceCoreAssemblies()
        {
            try
            {
                // A new FileSystem is built directly here, not resolved from the locator, so this
                // works before or apart from the IFileSystem registration.
                var packageService = new BundledPackageService(new FileSystem());
                var targetFramework = UiPath.Shared.TargetFramework.Portable;
                var package = packageService.GetPackageInfo("UiPath.DataService.Core", targetFramework);

                // The lifted comparison is false when package or Files is null, or when Count is
                // 0, so in those cases nothing is loaded and no error is raised.
                if (package?.Files?.Count > 0)
                {
                    foreach (var file in package.Files)
                    {
                        // This class is not recognized due to: <TargetGlob>win-*</TargetGlob>
                        // but it is necessary.
                        AssemblyLoadContext.Default.LoadFromAssemblyPath(file);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and then rethrown with throw, which keeps the original
                // stack trace for the caller.
                ex.Trace();
                throw;
            }
        }
    }
}
