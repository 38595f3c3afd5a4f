/*
 * Exports rule results and metadata, with targets defaulting to null. Cleanup deletes the analysis
 * directory only when asked.
 */
namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    public interface IAnalyzerResultsPackerOperations
    {
        void ExportRuleResults(string exportFileName = null);

        void ExportMetadata(string exportPath = null);

        void Cleanup(bool deleteAnalysisDirectory = false);
    }
}
