/*
 * Exposes a dialog result as a nullable bool, so null is a possible value.
 */
namespace UiPath.Studio.Contracts.Interfaces
{
    public interface IDialogResult
    {
        bool? DialogResult { get; }
    }
}
