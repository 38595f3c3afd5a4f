/*
 * Declares a factory, disposable both synchronously and asynchronously, that creates workflow
 * analyzers asynchronously.
 */
namespace UiPath.Analyzer.Shared.Service;

public interface IAnalyzerFactory : IAsyncDisposable, IDisposable
{
    Task<IWorkflowAnalyzer> CreateWorkflowAnalyzer();
}
