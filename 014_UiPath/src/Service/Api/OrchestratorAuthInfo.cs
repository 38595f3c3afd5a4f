/*
 * Immutable record of Orchestrator connection state, the interactive access token and the tenant
 * key.
 */
namespace UiPath.Service.Api
{
    public record OrchestratorAuthInfo(bool Connected, string InteractiveAccessToken, string TenantKey);
}
