/*
 * Exposes the line and column position of a code reference result.
 */
namespace UiPath.Studio.Workflow.Shared.FindReferences.Models;

public interface ICodeReferenceResult
{
    int Line { get; }

    int Column { get; }
}
