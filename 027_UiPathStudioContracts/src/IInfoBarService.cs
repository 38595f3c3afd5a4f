/*
 * Shows info bar messages, each identified by the returned int, and closes them by an optional id.
 */
namespace UiPath.Studio.Contracts
{
    public interface IInfoBarService
    {
        int? CurrentInfoBarMessageId { get; }
        void CloseInfoBar(int? id = null);
        int ShowInfoBar(InfoBarMessage message);
    }
}
