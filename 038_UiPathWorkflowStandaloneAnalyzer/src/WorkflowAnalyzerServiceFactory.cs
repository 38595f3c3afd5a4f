/*
 * Lazily builds one process-wide service locator, registers the standalone analyzer services and
 * resolves the compiler's generators into it. It then resolves the analyzer service once and hands
 * back the cached instance on later calls.
 */
using UiPath.Studio.Analyzer;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer;

  public static class WorkflowAnalyzerServiceFactory
  {
    private static IServiceLocator _serviceLocator;
    private static IWorkflowAnalyzerService _workflowAnalyzerService;
    
    public static IWorkflowAnalyzerService CreateStandaloneAnalyzer()
    {
      if (_serviceLocator == null)
      {
        PerformRegistrations();
      }
      
      return _workflowAnalyzerService ?? (_workflowAnalyzerService = _serviceLocator.ResolveType<IWorkflowAnalyzerService>());
    }
    
    /// <summary>
    /// Returns null until CreateStandaloneAnalyzer has run.
    /// </summary>
    internal static IServiceLocator GetServiceLocator()
    {
        return _serviceLocator;
    }
    
    private static void PerformRegistrations()
    {
      _serviceLocator = UiPath.Studio.App.ServiceLocator.ServiceLocator.New();
      ServiceRegistry.RegisterStandalone(_serviceLocator);
      // Runs after the standalone registrations, into the same locator.
      UiPath.Studio.JitAssemblyCompiler.ServiceRegistry.ResolveGenerators(_serviceLocator);
    }
  }
