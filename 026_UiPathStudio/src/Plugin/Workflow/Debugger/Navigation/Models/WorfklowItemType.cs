/*
 * Enumerates kinds of workflow items, with Undefined as the zero value.
 */
namespace UiPath.Studio.Plugin.Workflow.Debugger.Navigation.Models
{
    public enum WorfklowItemType
    {
        Undefined,
        Activity,
        Property,
        Variable,
        Argument,
        WorkflowArgument,
        Import
    }
}
