/*
 * Runs a project's template merges and coded-workflow code generation behind a loading form named
 * after the project. RunAsync first turns null request lists into empty ones and returns early
 * when both are empty. Otherwise the merges run first and synchronously, inside one logging scope.
 * Each merge request is built by a DocumentTemplateMergeRequestFactory that is bound to the
 * project's expression language and to a document preprocessor made for this project. Code
 * generation is awaited after the merges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UiPath.ActivityPreprocessor;
using UiPath.ActivityPreprocessor.Interfaces;
using UiPath.ActivityPreprocessor.Logging;
using DocumentTemplateMergeRequestFactory = UiPath.ActivityPreprocessor.Options.DocumentTemplateMergeRequestFactory;
using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.Studio.ProjectPreprocessor.Services
{
    /// <summary>
    /// Runs the activity preprocessor (part ActivityPreprocessor) in this process: the template merges
    /// through <see cref="IExecutionTemplateWorkflowGenerator"/>, then the code generation through
    /// <see cref="ICodeGenerator"/>, behind the loading form.
    /// </summary>
    public sealed class ProjectPreprocessorService : IProjectPreprocessorService
    {
        private readonly IExecutionTemplateWorkflowGenerator _executionTemplateWorkflowGenerator;
        private readonly ICodeGenerator _codeGenerator;
        /// <summary>
        /// A delegate that makes a document preprocessor for a project directory and name. It is
        /// called once per RunAsync, and only when there are merge requests.
        /// </summary>
        private readonly WorkflowDocumentPreprocessor.Factory _workflowDocumentPreprocessorFactory;

        public ProjectPreprocessorService(IExecutionTemplateWorkflowGenerator executionTemplateWorkflowGenerator,
            ICodeGenerator codeGenerator, WorkflowDocumentPreprocessor.Factory workflowDocumentPreprocessorFactory)
        {
            _executionTemplateWorkflowGenerator = executionTemplateWorkflowGenerator;
            _codeGenerator = codeGenerator;
            _workflowDocumentPreprocessorFactory = workflowDocumentPreprocessorFactory;
        }

        public async Task RunAsync(IEnumerable<ExecutionTemplateMergeRequest> executionTemplateMergeRequests,
            IEnumerable<CodeGenerationRequest> codeGenerationRequests,
            IWorkflowProject project,
            IEnumerable<string> referencedAssemblies,
            ILoadingFormService loadingFormService,
            IUserMessageService userMessageService)
        {
            // ToList enumerates each caller's sequence once, so the Count checks and the later
            // Select see the same items.
            var mergeRequests = executionTemplateMergeRequests?.ToList() ?? new List<ExecutionTemplateMergeRequest>();
            var codeRequests = codeGenerationRequests?.ToList() ?? new List<CodeGenerationRequest>();
            // When there is nothing to do, the method returns without showing the loading form.
            if (mergeRequests.Count == 0 && codeRequests.Count == 0)
            {
                return;
            }

            // The callback ignores its argument and returns true once both steps have run. No
            // progress updates are requested.
            await loadingFormService.ShowLoadingForm(project.Name, async _ =>
            {
                if (mergeRequests.Count > 0)
                {
                    LoggingManager.ExecuteMain(scope =>
                    {
                        // The factory, the preprocessor and the generator all use the same logging
                        // scope that ExecuteMain hands in.
                        var factory = new DocumentTemplateMergeRequestFactory(project.ExpressionLanguage,
                            _workflowDocumentPreprocessorFactory(project.ProjectDirectory, project.Name), scope);
                        // All merge requests are converted before Generate runs, so a factory
                        // failure stops the merge before any workflow is generated.
                        _executionTemplateWorkflowGenerator.Generate(scope, project.ProjectDirectory, mergeRequests.Select(factory.Create).ToList());
                    });
                }

                if (codeRequests.Count > 0)
                {
                    // The code requests go as one batch, together with the project's name and
                    // directory.
                    await _codeGenerator.GenerateAsync(codeRequests, project.Name, project.ProjectDirectory);
                }

                return true;
            }, requiresProgressUpdates: false);
        }
    }
}
