/*
 * Classifies publish targets. Three Orchestrator targets count as Orchestrator: personal folder,
 * tenant and folder hierarchy. Local and Custom are each tested by plain equality.
 */
namespace UiPath.Studio.Contracts.Publish
{
    public static class PublishTargetExtensions
    {
        /// <summary>
        /// A null target is none of these, because a null nullable compared with an enum value
        /// gives false.
        /// </summary>
        public static bool IsOrchestrator(this PublishTarget? publishTarget) => publishTarget == PublishTarget.OrchestratorPersonalFolder
                                                                                || publishTarget == PublishTarget.OrchestratorTenant
                                                                                || publishTarget == PublishTarget.OrchestratorFolderHierarchy;
        public static bool IsLocal(this PublishTarget? publishTarget) => publishTarget == PublishTarget.Local;
        public static bool IsCustom(this PublishTarget publishTarget) => publishTarget == PublishTarget.Custom;
        /// <summary>
        /// This nullable overload tests a possibly unset target without unwrapping it. A null
        /// target returns false.
        /// </summary>
        public static bool IsCustom(this PublishTarget? publishTarget) => publishTarget == PublishTarget.Custom;
    }
}
