/*
 * Immutable content for an info bar: text plus an optional action control and icon key, with a
 * close button enabled by default. Values are set once in the constructor.
 */
namespace UiPath.Studio.Contracts
{
    public class InfoBarMessage
    {
        public InfoBarMessage(string content, ActionControlDescription commandDescription = null, bool closeButton = true, string iconKey = null)
        {
            Content = content;
            HasCloseButton = closeButton;
            CommandDescription = commandDescription;
            IconKey = iconKey;
        }

        public ActionControlDescription CommandDescription { get; }

        public string Content { get; }

        public bool HasCloseButton { get; }

        public string IconKey { get; }
    }
}
