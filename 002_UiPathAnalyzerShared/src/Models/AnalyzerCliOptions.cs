/*
 * Command-line options for the analyzer, adding an optional -d/--db_endpoint value that names the
 * database server IPC pipe.
 */
using CommandLine;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Analyzer.Shared.Models
{
    public sealed class AnalyzerCliOptions : BaseCliOptions
    {
        [Option('d', "db_endpoint", Required = false, HelpText = "The name of database server IPC pipe")]
        public string DatabaseEndpoint { get; set; }
        
    }
}
