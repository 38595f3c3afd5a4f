using UiPath.TriggersProcessor.LocalTriggers.Models;

namespace UiPath.TriggersProcessor.LocalTriggers.Interfaces
{
    public interface ITriggerTransform
    {
        Task<TransformResult> Transform(TransformArgs transformArgs);
    }
}
