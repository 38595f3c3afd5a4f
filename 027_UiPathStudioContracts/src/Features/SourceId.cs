/*
 * Wraps a source identifier string, and printing it gives the bare string rather than record
 * syntax.
 */
namespace UiPath.Studio.Contracts.Features;

public sealed record SourceId(string Value)
{
    public override string ToString()
        => Value;
}
