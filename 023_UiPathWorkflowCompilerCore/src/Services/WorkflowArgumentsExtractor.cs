/*
 * Extracts arguments from XAML workflows and from C# code documents. Both paths convert the parsed
 * arguments to their serializable form and merge in extra details from a side file named after the
 * source plus ".json".
 */
using UiPath.Studio.ActivitiesInformation;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Contracts;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.WorkflowCompiler.Core.Services;

public sealed class WorkflowArgumentsExtractor : IWorkflowArgumentsExtractor
{
    /// <summary>
    /// Factory that is called once for each code-document read and is never called for XAML reads.
    /// </summary>
    private readonly Func<ISemanticTypeProvider> _semanticTypeProvider;
    
    public WorkflowArgumentsExtractor(Func<ISemanticTypeProvider> semanticTypeProvider)
    {
        _semanticTypeProvider = semanticTypeProvider;
    }
    
    /// <summary>
    /// Runs synchronously and wraps its result in a completed task; useFastRead selects the fast
    /// reader, otherwise the full reader is used.
    /// </summary>
    public Task<IReadOnlyCollection<WorkflowArgumentInfo>> GetWorkflowArguments(
        string filename,    
        bool useFastRead = true) =>
        Task.FromResult<IReadOnlyCollection<WorkflowArgumentInfo>>((useFastRead
                ? Studio.Workflow.Shared.Utilities.WorkflowContentExtractor.GetWorkflowArgumentsFast(filename)
                : Studio.Workflow.Shared.Utilities.WorkflowContentExtractor.GetWorkflowArguments(filename))
            .Select(w => w.SerializableInfo).ToList().GetAdditionalInfoFromJson(filename + ".json").ToList());
    
    /// <summary>
    /// When an absolute path is given, it is used both for parsing and for locating the side file;
    /// for example, Main.cs reads Main.cs.json.
    /// </summary>
    public async Task<IReadOnlyCollection<WorkflowArgumentInfo>> GetArgumentsFromCodeDocument(string relativeCodeDocumentPath, string? absoluteCodeDocumentPath = null,
        IEnumerable<string>? assemblyPaths = null)
            => (await CodeArgumentParseUtil.GetArgumentsFromCodeDocumentWithSemanticInfo
                    (absoluteCodeDocumentPath ?? relativeCodeDocumentPath,
                        _semanticTypeProvider(), assemblyPaths))
                .Select(x => x.SerializableInfo).GetAdditionalInfoFromJson((absoluteCodeDocumentPath ?? relativeCodeDocumentPath) + ".json").ToList();
}
