/*
 * A project workflow that holds triggers: its start-triggers activity (Start), its local trigger
 * (Local), or both. ITriggerTransform.GetIndexTriggerModels gives one for each such workflow.
 */
using UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

namespace UiPath.TriggersProcessor.LocalTriggers;

public class IndexTriggerModel
{
    /// <summary>
    /// Relative to the triggers folder the index was made from.
    /// </summary>
    public string TriggerWorkflowPath { get; set; }
    public DateTime LastModified { get; set; }
    public StartTriggersModel Start { get; set; }
    public ActivityModel Local { get; set; }
}

public class StartTriggersModel
{
    /// <summary>
    /// The start-triggers activity's type: its element's namespace and name.
    /// </summary>
    public string TriggerType { get; set; }
}
