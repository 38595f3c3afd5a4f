/*
 * Specializes the IPC factory for workflow analyzers with studio callbacks, and adds a database
 * endpoint setter.
 */
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Analyzer.Shared.Service;

public interface IAnalyzerProxyFactory : IIpcFactory<IWorkflowAnalyzer, IStudioAnalyzerCallback>
{
    void SetDataBaseServerEndpoint(string dataBaseEndpoint);
}
