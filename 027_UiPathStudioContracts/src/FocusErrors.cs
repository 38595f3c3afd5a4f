/*
 * Policy for focusing errors: never, only when there are errors, or always.
 */
namespace UiPath.Studio.Contracts
{
    public enum FocusErrors
    {
        Never,
        WhenErrors,
        Always
    }
}
