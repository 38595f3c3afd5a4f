/*
 * Enumerates four credential sources, with implicit values starting at zero, so Orchestrator is
 * the default.
 */
namespace UiPath.Models;

public enum CredentialSource
{
    Orchestrator,
    Implicit,
    Headless,
    LANCredentialsProxy
}
