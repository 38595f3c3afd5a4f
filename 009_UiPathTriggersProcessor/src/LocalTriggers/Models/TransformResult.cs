namespace UiPath.TriggersProcessor.LocalTriggers.Models
{
    public class TransformResult
    {
        public TransformResult()
        {
        }

        /// <summary>
        /// The result of one trigger: what a transform started from, what it merged and where it wrote,
        /// or only the parsed trigger when no transform was made.
        /// </summary>
        public TransformResult(bool success, string startingWorkflowPath, IReadOnlyList<string> otherWorkflowPaths, string generatedWorkflowPath, ParsedTrigger trigger)
        {
            Success = success;
            StartingWorkflowPath = startingWorkflowPath;
            OtherWorkflowPaths = otherWorkflowPaths;
            GeneratedWorkflowPath = generatedWorkflowPath;
            Trigger = trigger;
        }

        public bool Generated { get; set; }
        public bool ReplaceStartingWorkflow { get; set; }

        public bool Success { get; }
        public string StartingWorkflowPath { get; }
        public IReadOnlyList<string> OtherWorkflowPaths { get; }
        public string GeneratedWorkflowPath { get; }
        public ParsedTrigger Trigger { get; }
    }
}
