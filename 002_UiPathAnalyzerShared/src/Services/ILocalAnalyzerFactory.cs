using UiPath.Studio.Ipc.Shared;

namespace UiPath.Analyzer.Shared.Services;

/// <summary>
/// Makes an analyzer that runs in this process, over its own service locator.
/// </summary>
public interface ILocalAnalyzerFactory : Service.IAnalyzerFactory
{
}

/// <summary>
/// Hands out the in-process analyzer, calling back the given callback.
/// </summary>
public interface ILocalAnalyzerProxyFactory : IIpcFactory<IWorkflowAnalyzer, IWorkflowAnalyzerCallback>
{
    void SetCallback(IWorkflowAnalyzerCallback callback);

    void SetDataBaseServerEndpoint(string dataBaseEndpoint);
}
