/*
 * Declares a reference search result that also carries the activity it points to.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;

namespace UiPath.Studio.Plugin.Workflow.Shared.FindReferences.Models;

public interface IActivityReferenceResult : IReferenceResult
{
    ActivityReference Activity { get; }
}
