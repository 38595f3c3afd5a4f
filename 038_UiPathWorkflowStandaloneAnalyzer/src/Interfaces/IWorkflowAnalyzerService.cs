/*
 * Declares a disposable service that analyzes the project named by a project.json file path and
 * asynchronously returns the resulting analyzer messages.
 */
using UiPath.Studio.Contracts.Logs;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Workflow.StandaloneAnalyzer.Interfaces
{
    public interface IWorkflowAnalyzerService : IDisposable
    {
        /// <summary>
        /// Only the path is required; the other arguments default to null, Analyze, the Default
        /// rules config type, an "Error" trace level and "en".
        /// </summary>
        Task<IEnumerable<IAnalyzerMessage>> AnalyzeProject(string projectJsonFilePath, PackageRestoreContext packageRestoreContext = null, AnalyzerAction action = AnalyzerAction.Analyze,
            string rulesConfigFile = null, RulesConfigFileType rulesConfigType = RulesConfigFileType.Default, string defaultTraceLevel = "Error",
            string language = "en", Action<LogEventArgs> logEvent = null);
    }
}
