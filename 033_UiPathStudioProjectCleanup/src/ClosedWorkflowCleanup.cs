/*
 * Cleanup for workflows handled as files on disk: the base class's Clean stores the path before
 * calling GetActivityBuilder, which loads the XAML into an ActivityBuilder. SaveWorkflow, called
 * only after a change, writes that same builder back to the same path, so both overrides depend on
 * state the base class sets first.
 */
using System.Activities;
using System.Threading.Tasks;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver;
using UiPath.Workflow.Operations.Handling;
using UiPath.Workflow.Operations.Serializer.Services;

namespace UiPath.Studio.ProjectCleanup
{
    internal class ClosedWorkflowCleanup : WorkflowCleanup, IClosedWorkflowCleanup
    {
        private readonly IWorkflowXamlReader _workflowXamlReader;
        private readonly IWorkflowXamlWriter _workflowXamlWriter;

        public ClosedWorkflowCleanup(IWorkflowXamlReader workflowXamlReader, IWorkflowXamlWriter workflowXamlWriter, ITextExpressionClassMethods textExpression, IWorkflowReferencesAnalyzer workflowReferencesAnalyzer,
            IProjectReferencedAssembliesResolver projectReferencedAssembliesResolver, IDataBaseQueryService dataBaseService) : base(textExpression, workflowReferencesAnalyzer, projectReferencedAssembliesResolver, dataBaseService)
        {
            _workflowXamlReader = workflowXamlReader;
            _workflowXamlWriter = workflowXamlWriter;
        }

        protected override async Task SaveWorkflow()
        {
            _workflowXamlWriter.SaveToFile(_workflowFilePath, _activityBuilder);
        }

        protected override ActivityBuilder GetActivityBuilder()
        {
            return _workflowXamlReader.LoadFromFile(_workflowFilePath);
        }
    }
}
