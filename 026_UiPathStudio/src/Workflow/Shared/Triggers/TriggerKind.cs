/*
 * Combinable trigger flags; for example, Local | StartTrigger has value 5.
 */
namespace UiPath.Studio.Workflow.Shared.Triggers;

[Flags]
public enum TriggerKind
{
    Local = 1 << 0,
    Integration = 1 << 1,
    StartTrigger = 1 << 2,
    StopTrigger = 1 << 3,
    TriggerScope = 1 << 5,
    BreakActivity = 1 << 6,
}
