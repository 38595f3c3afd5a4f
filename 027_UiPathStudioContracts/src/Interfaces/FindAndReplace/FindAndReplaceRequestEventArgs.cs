/*
 * Carries a find-and-replace request: the current selection text and the window search mode. The
 * constructor sets both, and both stay settable.
 */
namespace UiPath.Studio.Contracts.Interfaces.FindAndReplace
{
    public class FindAndReplaceRequestEventArgs
    {
        public WindowSearchMode SearchMode { get; set; }

        public string CurrentSelection { get; set; }

        public FindAndReplaceRequestEventArgs(string selection, WindowSearchMode searchMode)
        {
            CurrentSelection = selection;
            SearchMode = searchMode;
        }
    }
}
