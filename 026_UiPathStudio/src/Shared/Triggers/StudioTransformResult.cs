using UiPath.TriggersProcessor.LocalTriggers.Models;

namespace UiPath.Studio.Shared.Triggers
{
    public class StudioTransformResult : TransformResult
    {
        public StudioTransformResult()
        {
        }

        /// <summary>
        /// The results of each trigger when no transform was made; nothing is generated.
        /// </summary>
        public StudioTransformResult(List<TransformResult> results)
        {
            Results = results;
        }

        public string GeneratedWorkflowAbsolutePath { get; set; }

        public List<TransformResult> Results { get; }
    }
}
