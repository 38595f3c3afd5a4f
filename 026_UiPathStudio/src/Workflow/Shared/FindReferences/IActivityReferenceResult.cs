/*
 * Reference search result that also carries the referenced activity.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.FindReferences;

public interface IActivityReferenceResult : IReferenceResult
{
    DataBaseServer.Shared.Models.JobArgs.ActivityReference Activity { get; }
}
