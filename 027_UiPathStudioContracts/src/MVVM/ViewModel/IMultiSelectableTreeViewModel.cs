/*
 * Holds the selected tree items and runs a check when a context menu opens. One overload also
 * returns a name for the selected items.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.MVVM.ViewModel
{
  public interface IMultiSelectableTreeViewModel
  {
    IReadOnlyCollection<object> SelectedItems { get; set; }

    bool ContextMenuOpening (IEnumerable<object> selectedItems, out string selectedItemName);

    bool ContextMenuOpening (IEnumerable<object> selectedItems);
  }
}
