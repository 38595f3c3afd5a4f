using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;

namespace UiPath.Studio.ProjectPreprocessor
{
    /// <summary>
    /// Runs the activity preprocessor on a project before it is packed: merges workflows into their
    /// execution templates and generates the code of coded workflows.
    /// </summary>
    public interface IProjectPreprocessorService
    {
        Task RunAsync(IEnumerable<ExecutionTemplateMergeRequest> executionTemplateMergeRequests,
            IEnumerable<CodeGenerationRequest> codeGenerationRequests,
            IWorkflowProject project,
            IEnumerable<string> referencedAssemblies,
            ILoadingFormService loadingFormService,
            IUserMessageService userMessageService);
    }
}
