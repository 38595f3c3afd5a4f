/*
 * Source position of a type reference, with -1,-1 as the unknown default.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public record ReferenceLocation(int Line, int Column, bool IsFullyQualifiedName)
{
    public static ReferenceLocation Default = new ReferenceLocation(-1, -1, true);
}
