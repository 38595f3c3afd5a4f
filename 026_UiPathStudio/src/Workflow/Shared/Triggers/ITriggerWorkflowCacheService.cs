/*
 * Contract for a cache that is initialized, fed a set of workflows, and asked whether one workflow
 * is a trigger workflow.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Workflow.Shared.Triggers
{
    public interface ITriggerWorkflowCacheService
    {
        void Initialize();

        bool IsTriggerWorkflow(string workflow);

        void UpdateWorkflows(IEnumerable<string> workflows);
    }
}
