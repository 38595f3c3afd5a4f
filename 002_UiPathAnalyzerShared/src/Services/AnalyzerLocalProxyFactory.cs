/*
 * Local proxy factory for the workflow analyzer and its callback, built on LocalProxyFactory from
 * a service locator.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Ipc.Shared.Services;

namespace UiPath.Analyzer.Shared.Services;

public sealed class AnalyzerLocalProxyFactory : LocalProxyFactory<IWorkflowAnalyzer, IWorkflowAnalyzerCallback>, ILocalAnalyzerProxyFactory
{
    public AnalyzerLocalProxyFactory(IServiceLocator serviceLocator) : base(serviceLocator) { }
        
    public void SetDataBaseServerEndpoint(string dataBaseEndpoint)
    { }

    /// <summary>
    /// LocalAnalyzerFactory calls this to build a new proxy factory for each analyzer it creates.
    /// </summary>
    public delegate ILocalAnalyzerProxyFactory Factory(IServiceLocator serviceLocator);
}
