/*
 * Lists publish destinations; Custom is 0, so it is the value of an unset field.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public enum PublishTarget
    {
        Custom = 0,
        Local,
        Robot,
        OrchestratorTenant,
        OrchestratorPersonalFolder,
        OrchestratorFolderHierarchy,
        Orchestrator,
        Remote,
        Storage,
        LocalProcesses,
        CustomFeed,
        LocalFeed
    }
}
