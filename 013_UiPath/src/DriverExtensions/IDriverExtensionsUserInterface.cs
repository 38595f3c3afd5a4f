/*
 * Declares a UI that shows driver-extension messages and returns a string.
 */
namespace UiPath.DriverExtensions
{
    internal interface IDriverExtensionsUserInterface
    {
        bool EnableCompletionMessages { get; }

        string ShowMessage(DriverExtensionsMessage message);
    }
}
