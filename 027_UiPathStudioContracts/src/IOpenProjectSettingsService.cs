/*
 * Exposes an async command for opening project settings.
 */
namespace UiPath.Studio.Contracts
{
    public interface IOpenProjectSettingsService
    {
        IAsyncCommandBase OpenProjectSettingsCommand { get; }
    }
}
