/*
 * Creates the inter-process proxy to the workflow analyzer on top of IpcFactoryBase, using the
 * given callback and the "Studio" name. It also builds the command-line arguments that carry the
 * culture and the endpoints.
 */
using CommandLine;
using UiPath.Analyzer.Shared.Models;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Analyzer.Shared.Service;

public sealed class AnalyzerProxyFactory(IStudioAnalyzerCallback studioCallback, IpcFactoryBaseServices services)
    : IpcFactoryBase<IWorkflowAnalyzer, IWorkflowAnalyzerCallback>("Studio", studioCallback, studioCallback, services),
        IAnalyzerProxyFactory
{
    private string _dataBaseEndpoint;

    protected override string AppName => AnalyzerUtils.GetAppName();

    /// <summary>
    /// Must be called before the base class formats arguments, or DatabaseEndpoint is still null
    /// when FormatArguments runs.
    /// </summary>
    public void SetDataBaseServerEndpoint(string dataBaseEndpoint)
    {
        _dataBaseEndpoint = dataBaseEndpoint;
    }

    /// <summary>
    /// Serializes the current thread's UI culture name, the endpoint given by the base class and
    /// the stored database endpoint through CommandLineParser.
    /// </summary>
    protected override string FormatArguments(string endpoint) =>
        Parser.Default.FormatCommandLine(new AnalyzerCliOptions
        {
            Culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Endpoint = endpoint,
            DatabaseEndpoint = _dataBaseEndpoint
        });

    public delegate IAnalyzerProxyFactory Factory(string dataBaseEndpoint);
}
