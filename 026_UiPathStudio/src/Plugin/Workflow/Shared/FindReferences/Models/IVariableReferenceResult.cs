/*
 * Result of a reference search that pairs a referenced variable with the location where it is
 * referenced.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
namespace UiPath.Studio.Plugin.Workflow.Shared.FindReferences.Models
{
    public interface IVariableReferenceResult : IReferenceResult
    {
        VariableReference Variable { get; }

        LocationReference Location { get; }
    }
}
