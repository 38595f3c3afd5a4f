/*
 * Builds a workflow cleanup by calling the closed-workflow factory with the database service given
 * at construction. The path is not used, so every workflow gets the on-disk cleanup; the method is
 * virtual, so subclasses can choose by path.
 */
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Workflow.Shared;

namespace UiPath.Studio.ProjectCleanup
{
    public class WorkflowCleanupFactory : IWorkflowCleanupFactory
    {
        private readonly IClosedWorkflowCleanup.Factory _closedWorkflowCleanupFunc;
        private readonly IDataBaseQueryService _dataBaseService;

        public WorkflowCleanupFactory(IClosedWorkflowCleanup.Factory closedWorkflowCleanupFunc, IDataBaseQueryService dataBaseService)
        {
            _closedWorkflowCleanupFunc = closedWorkflowCleanupFunc;
            _dataBaseService = dataBaseService;
        }

        public virtual IWorkflowCleanup CreateWorkflowCleanup(string workflowFilePath)
        {
            return _closedWorkflowCleanupFunc.Invoke(_dataBaseService);
        }
    }
}
