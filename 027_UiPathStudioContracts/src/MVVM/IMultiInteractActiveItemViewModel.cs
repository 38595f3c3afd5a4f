using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.MVVM
{
  public interface IMultiInteractActiveItemViewModel
  {
    /// <summary>
    /// Preforms a call to <see cref="IInteractActiveItemViewModel.ExecuteItem"/> for each of the items
    /// from the supplied collection.
    /// </summary>
    /// <param name="items">The items to be executed.</param>
    /// <param name="context">The context of the operation.</param>
    void ExecuteItems(IEnumerable<Object> items, Object context = null);

    /// <summary>
    /// Preforms a call to <see cref="IInteractActiveItemViewModel.DeleteItem"/> for each of the items
    /// from the supplied collection.
    /// </summary>
    /// <param name="items">The item to be deleted.</param>
    void DeleteItems(IEnumerable<Object> items);
  }
}
