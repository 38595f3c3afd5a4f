/*
 * Finds code references asynchronously for an object repository entry, given as a reference
 * string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Workflow.Shared.FindReferences.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowObjectRepositoryFindReferenceService
{
    Task<IEnumerable<CodeReferenceResult>> FindObjectReference(string reference);
}
