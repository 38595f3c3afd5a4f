/*
 * Declares a cache keyed by transform arguments that holds generated workflow bytes, which
 * TriggerTransform replays instead of regenerating.
 */
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.TriggersProcessor.LocalTriggers.Transforms;

namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces
{
    public interface ITransformCacheService
    {
        public bool Get(TransformArgs args, out GeneratedWorkflowData transformResult);
        public void Add(TransformArgs args, GeneratedWorkflowData transformResult);
    }
}
