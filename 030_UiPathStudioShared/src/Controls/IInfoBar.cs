/*
 * Contract for an information bar that shows messages identified by the returned id, hides them,
 * and carries an optional command and a close button.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Controls
{
    public interface IInfoBar
    {
        ActionControlDescription CommandDescription { get; set; }
        bool HasCloseButton { get; set; }
        int? CurrentMessageId { get; }
        void Hide(int? id = null);
        int ShowMessage(InfoBarMessage message);
    }
}
