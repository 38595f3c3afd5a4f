/*
 * Creates an IWorkflowCleanup for each workflow path; the nested Factory delegate builds the
 * factory itself from a database query service.
 */
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.ProjectCleanup
{
    public interface IWorkflowCleanupFactory
    {
        IWorkflowCleanup CreateWorkflowCleanup(string workflowFilePath);
        public delegate IWorkflowCleanupFactory Factory(IDataBaseQueryService dataBaseService);
    }
}
