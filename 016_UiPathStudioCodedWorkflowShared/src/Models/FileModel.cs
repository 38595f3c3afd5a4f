/*
 * Records the type names declared by one file and its dirty flag; a null name set becomes an empty
 * one.
 */
namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public record FileModel(string FilePath, HashSet<string>? TypeNames = null, bool IsDirty = false)
{
    public readonly string FilePath = FilePath;
    public readonly HashSet<string> TypeNames = TypeNames ?? new HashSet<string>();
    public bool IsDirty = IsDirty;
}
