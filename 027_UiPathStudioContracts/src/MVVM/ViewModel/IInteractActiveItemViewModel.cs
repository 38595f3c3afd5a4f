/*
 * Acts on a single untyped item: executes it with an optional context, deletes it, renames it or
 * shows its help.
 */
namespace UiPath.Studio.Contracts.MVVM.ViewModel
{
  public interface IInteractActiveItemViewModel
  {
    void ExecuteItem(object item, object context = null);
    void DeleteItem(object item);
    void RenameItem(object item);
    void DisplayHelpForItem(object item);
  }
}
