/*
 * Contract for on-disk workflow cleanup, with a factory taking a database query service.
 */
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Workflow.Shared;

namespace UiPath.Studio.ProjectCleanup
{
    public interface IClosedWorkflowCleanup : IWorkflowCleanup
    {
        public delegate IClosedWorkflowCleanup Factory(IDataBaseQueryService dataBaseService);
    }
}
