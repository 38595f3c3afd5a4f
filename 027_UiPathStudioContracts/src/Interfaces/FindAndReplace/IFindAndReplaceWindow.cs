/*
 * Declares two search modes and a window that opens with initial text in one of them.
 */
namespace UiPath.Studio.Contracts.Interfaces.FindAndReplace
{
  public enum WindowSearchMode
  {
    Find,
    Replace
  }

  public interface IFindAndReplaceWindow
  {
    void Show(string initialText, WindowSearchMode mode);
  }
}
