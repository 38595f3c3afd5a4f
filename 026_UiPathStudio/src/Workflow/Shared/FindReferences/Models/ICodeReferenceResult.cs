/*
 * Exposes the line and column where a code reference was found.
 */
namespace UiPath.Studio.Workflow.Shared.FindReferences.Models;

public interface ICodeReferenceResult
{
    int Line { get; }

    int Column { get; }
}
