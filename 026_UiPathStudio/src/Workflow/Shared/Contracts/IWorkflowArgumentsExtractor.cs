/*
 * Contract for reading workflow arguments asynchronously, either from a workflow file (fast read
 * on by default) or from a code document with optional assembly paths.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Workflow.Shared.Contracts;

public interface IWorkflowArgumentsExtractor
{
    Task<IReadOnlyCollection<WorkflowArgumentInfo>> GetWorkflowArguments(string filename, bool useFastRead = true);

    Task<IReadOnlyCollection<WorkflowArgumentInfo>> GetArgumentsFromCodeDocument(
        string codeDocumentPath, string absoluteCodeDocumentPath = null, IEnumerable<string> assemblyPaths = null);
}
