/*
 * Pairs a loaded DynamicActivity with its workflow's relative path.
 */
using System.Activities;

namespace UiPath.TriggersProcessor.LocalTriggers.Models
{
    public class LoadedWorkflow
    {
        public DynamicActivity DynamicActivity { get; set; }
        public string RelativePath { get; set; }
    }
}
