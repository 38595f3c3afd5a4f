/*
 * Lists the kinds of data variation; None is the zero default.
 */
namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public enum DataVariationType
{
    None,
    File,
    TestDataQueue,
    Entity,
    AutoGenerate,
    Autopilot,
    Remote
}
