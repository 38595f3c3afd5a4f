/*
 * Collects analyzer output: the project directory, enabled rules, errors and, once enabled,
 * metadata. The inherited operations export the results and clean up.
 */
using UiPath.Analyzer.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Metadata;

namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    public interface IAnalyzerResultsPacker : IAnalyzerResultsPackerOperations
    {
        void SetProjectDirectory(string projectDirectory);

        void AddEnabledRules(IReadOnlyCollection<ConfigurationEntry> rules);

        void EnableMetadataCollection();

        void AddError(ErrorSource errorSource);

        void AddMetadata(MetadataSource metadataSource);
    }
}
