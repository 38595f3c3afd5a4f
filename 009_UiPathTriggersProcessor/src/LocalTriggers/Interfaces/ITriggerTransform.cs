using UiPath.Studio.Shared.Triggers;
using UiPath.TriggersProcessor.LocalTriggers.Models;

namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces
{
    public interface ITriggerTransform
    {
        Task<TransformResult> Transform(TransformArgs transformArgs);

        /// <summary>
        /// Reads the given workflows under the triggers folder and indexes those holding triggers.
        /// </summary>
        Task<List<IndexTriggerModel>> GetIndexTriggerModels(string triggersFolderPath, List<InputWorkflowInfo> workflows);

        /// <summary>
        /// Transforms the starting workflow with the indexed trigger workflows, read through the given
        /// stream provider, and writes the generated workflow to generatedWorkflowPath.
        /// </summary>
        Task<StudioTransformResult> CreateTransform(string triggersFolderPath, string generatedWorkflowPath, string startingWorkflowPath,
            IWorkflowStreamProvider workflowStreamProvider, List<IndexTriggerModel> triggerModels, bool runLocalTriggersExists, CancellationToken ct);
    }
}
