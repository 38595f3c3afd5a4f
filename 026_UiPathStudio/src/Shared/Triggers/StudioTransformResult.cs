using UiPath.TriggersProcessor.LocalTriggers.Models;

namespace UiPath.Studio.Shared.Triggers
{
    public class StudioTransformResult : TransformResult
    {
        public string GeneratedWorkflowAbsolutePath { get; set; }
    }
}
