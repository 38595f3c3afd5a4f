/*
 * Scope name constants; nameof makes each of those constants equal to its own identifier, so
 * Orchestrator holds "Orchestrator".
 */
namespace UiPath.Service.Api;

public static class Scopes
{
    public const string Orchestrator = nameof(Orchestrator);
    public const string DataService = nameof(DataService);
    public const string StudioWebBackend = "StudioWebBackend";
    /// <summary>
    /// Unlike its siblings, this value differs from the constant's name by a Service suffix.
    /// </summary>
    public const string StudioWebTypeCache = "StudioWebTypeCacheService";
    public const string OrchestratorApiUserAccess = nameof(OrchestratorApiUserAccess);
    public const string IdentityServerApi = nameof(IdentityServerApi);
    public const string AutomationSolutions = "AutomationSolutions";
    public const string JamJamApi = nameof(JamJamApi);
}
