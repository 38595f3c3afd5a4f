using System;
using UiPath.DriverExtensions.Services;
using UiPath.DriverExtensions.Services.Interfaces;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.CodedWorkflow.Shared.Services.Jit;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Entities;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.AssemblyGenerator;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.AssemblyGeneration;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.Services;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.WebServices;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.Services;

namespace UiPath.Studio.JitAssemblyCompiler;

/// <summary>
/// Registry for dependency injection with the Studio Project
/// </summary>
public static partial class ServiceRegistry
{
    /// <summary>
    /// Registry for services that require the Studio Project (this might change in the future)
    /// </summary>
    /// <param name="serviceLocator">The Studio service locator used for registering the services</param>
    public static void RegisterWithProject(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IGlobalVariablesGenerator, GlobalVariablesGenerator>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IGlobalVariablesSerializer, GlobalVariablesSerializer>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IWebAppRepairService, WebAppRepairService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IFileService, FileService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IFileSystemService, FileSystemService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IWebAppAssembliesResolver, WebAppAssembliesResolver>();
        serviceLocator.RegisterType<CSharpGlobalVariablesCompiler>();
        serviceLocator.RegisterType<VisualBasicGlobalVariablesCompiler>();
        serviceLocator.RegisterType<IGlobalVariablesAssemblyManager, GlobalVariablesAssemblyManager>(RegistrationType.Singleton);
        serviceLocator.RegisterInstance<Func<ExpressionLanguage, GlobalVariablesCompiler>>(e => e switch
        {
            ExpressionLanguage.VisualBasic => serviceLocator.ResolveType<VisualBasicGlobalVariablesCompiler>(),
            ExpressionLanguage.CSharp => serviceLocator.ResolveType<CSharpGlobalVariablesCompiler>(),
            _ => throw new ArgumentOutOfRangeException(nameof(e))
        });
    }

    /// <summary>
    /// This is required for registering the services used by the generic activities
    /// This will contain all the services that should be registered before the Studio Project reference is added to the JIT project
    /// In order to compile the generic activities
    /// </summary>
    /// <param name="serviceLocator">The Studio service locator used for registering the services</param>
    public static void RegisterBeforeProject(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IJitAssemblyWorkflowStateSerializer, JitAssemblyWorkflowStateSerializer>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IJitAssemblyBundleStateSerializer, JitAssemblyBundleStateSerializer>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IJitAssemblySchemaWriter, JitAssemblySchemaSerializer>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IJitAssemblyStoreService, JitAssemblyStoreService>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IJitXamlRefactorService,JitXamlRefactorService>(RegistrationType.Singleton);

        serviceLocator.RegisterType<IJitAssemblyRepository, JitAssemblyRepository>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ITypedDataTableGenerator, TypedDataTableGenerator>(RegistrationType.Singleton);

        serviceLocator.RegisterType<IJitAssemblyRegistry, IJitAssemblyManager, JitAssemblyRegistry>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ITypeDependencyResolver, TypeDependencyResolver>(RegistrationType.Singleton);
        serviceLocator.RegisterType<ICustomTypesGenerator, CustomTypesGenerator>(RegistrationType.Singleton);
        serviceLocator.RegisterType<IDesignTimeBuildGenerator, DesignTimeBuildGenerator>();

        serviceLocator.RegisterType<IJitAssemblySchemaReader, JitAssemblySchemaReader>();
        serviceLocator.RegisterType<IJitAssemblyWorkflowStateReader, JitAssemblyWorkflowStateReader>();

        serviceLocator.RegisterType<IAssemblyProviderCollection, AssemblyProviderCollection>(RegistrationType.Singleton);
    }

    /// <summary>
    /// Register all necessary services
    /// </summary>
    /// <param name="serviceLocator">The Studio service locator used for registering the services</param>
    public static void Register(IServiceLocator serviceLocator)
    {
        RegisterBeforeProject(serviceLocator);
        RegisterWithProject(serviceLocator);
    }

    /// <summary>
    /// Register all services necessary for handling non-collectible assemblies -> they will need to be compiled in one by one
    /// </summary>
    /// <param name="serviceLocator">The Studio service locator used for registering the services</param>
    public static void RegisterNonCollectibleGenerators(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IEntitiesGenerator, EntitiesGenerator>();
        serviceLocator.RegisterType<IWebServiceAssembliesProvider, WebServiceGenerator>();
    }
}
