/*
 * Builds the command line for starting the analyzer process that the IPC base class talks to. The
 * constructor hands the Studio callback to the base class. The two setters store the database
 * endpoint and the culture. FormatArguments packs them with the given endpoint into
 * AnalyzerCliOptions and formats that with the default CommandLine parser. The setters have to run
 * before GetArguments for their values to appear in the output.
 */
using CommandLine;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Models;
using UiPath.Analyzer.Shared.Service;
using UiPath.Shared;
using UiPath.Studio.Analyzer;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed class AnalyzerProxyFactory : IpcFactoryBase<IWorkflowAnalyzer, IWorkflowAnalyzerCallback>, IAnalyzerProxyFactory
{
    private string _dataBaseEndpoint;
    private readonly TargetFramework _targetFramework;
    /// <summary>
    /// Culture passed to the analyzer; it stays "en" unless SetLanguage is called.
    /// </summary>
    private string _language = "en";

    public AnalyzerProxyFactory(IStudioAnalyzerCallback studioCallback, TargetFramework targetFramework, IpcFactoryBaseServices services)
        : base("Studio", studioCallback, studioCallback, services)
    {
        _targetFramework = targetFramework;
    }

    public string GetAppName()
    {
        return AppName;
    }

    protected override string AppName => AnalyzerUtils.GetAppName();

    public void SetDataBaseServerEndpoint(string dataBaseEndpoint)
    {
        _dataBaseEndpoint = dataBaseEndpoint;
    }

    public void SetLanguage(string language)
    {
        _language = language;
    }
    
    public string GetArguments(string endpoint)
    {
        return this.FormatArguments(endpoint);
    }

    protected override string FormatArguments(string endpoint)
    {
        var parser = Parser.Default;
        var options = new AnalyzerCliOptions
        {
            Culture = _language, 

            Endpoint = endpoint, 

            DatabaseEndpoint = _dataBaseEndpoint, 
        };
        
       // _dataBaseEndpoint is still null at this point unless SetDataBaseServerEndpoint ran first.
       return parser.FormatCommandLine(options);
    }


}
