/*
 * Current selected item; the covariant T lets it be read as a base type.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ISelectableItemViewModel<out T>
    {
        T SelectedItem { get; }
    }
}
