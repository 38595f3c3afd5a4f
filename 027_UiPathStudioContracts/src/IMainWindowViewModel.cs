/*
 * Application commands plus a settable flag for showing the start screen.
 */
namespace UiPath.Studio.Contracts
{
    public interface IMainWindowViewModel : IApplicationCommands
    {
        bool ShowStartScreen { get; set; }
    }
}
