/*
 * Stores a credential's source and type as the names of the given enum values, converted once at
 * construction.
 */
namespace UiPath.Models;


public record CredentialTelemetry
{
    public CredentialTelemetry(CredentialSource source, CredentialType type)
    {
        Source = source.ToString();
        Type = type.ToString();
    }

    public string Source { get; }
    public string Type { get; }
}
