namespace UiPath.TriggersProcessor.LocalTriggers.Models
{
    public class TransformResult
    {
        public bool Generated { get; set; }
        public bool ReplaceStartingWorkflow { get; set; }

    }
}
