/*
 * Exposes a selected item. Because T is covariant, the selected item can be read through a base
 * type.
 */
namespace UiPath.Studio.Contracts.MVVM.ViewModel
{
  public interface ISelectableItemViewModel<out T>
  {
    T SelectedItem { get; }
  }
}
