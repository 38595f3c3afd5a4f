/*
 * One workflow's trigger as the index found it: the workflow it is in and its trigger id.
 */
namespace UiPath.TriggersProcessor.LocalTriggers.Models;

public class ParsedTrigger
{
    public string WorkflowPath { get; set; }
    public string TriggerId { get; set; }

    public static ParsedTrigger CreateFromModel(IndexTriggerModel model) => new()
    {
        WorkflowPath = model.TriggerWorkflowPath,
        TriggerId = model.Local?.Properties[XmlTransform.Constants.TriggerId].FirstOrDefault()
    };
}
