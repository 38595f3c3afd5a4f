/*
 * Serializable find-references result that carries the referenced activity on top of the inherited
 * ReferenceResult data; Activity is declared non-null but starts unset.
 */
using Newtonsoft.Json;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.Plugin.Workflow.Contracts.FindReferences;

namespace UiPath.Studio.Plugin.Workflow.Shared.FindReferences.Models;

[Serializable]
public sealed class ActivityReferenceResult : ReferenceResult, IActivityReferenceResult
{
    public ActivityReference Activity { get; set; } = null!;
}
