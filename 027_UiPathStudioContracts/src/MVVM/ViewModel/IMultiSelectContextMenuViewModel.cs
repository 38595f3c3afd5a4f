using System.Collections.Generic;

namespace UiPath.Studio.Contracts.MVVM.ViewModel
{
    public interface IMultiSelectContextMenuViewModel
    {
        /// <summary>
        /// Contains the logic for showing or hiding commands from the context menu, depending on whether the provided items selection is valid for said commands.
        /// </summary>
        /// <param name="selectedItems">The selection of items for which the context menu was opened.</param>
        /// <returns>True if the context menu is visible, False otherwise.</returns>
        bool ContextMenuOpening(IEnumerable<object> selectedItems);
    }
}
