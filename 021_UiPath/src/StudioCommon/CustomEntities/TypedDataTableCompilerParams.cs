/*
 * An init-only record that pairs an assembly name with code text and compares by value.
 */
namespace UiPath.StudioCommon.CustomEntities;

public record TypedDataTableCompilerParams
{
    public string AssemblyName { get; init; }

    public string Code { get; init; }
}
