/*
 * Drag and drop callbacks for a tree: starting a drag and hovering each return the allowed
 * effects, and the drop runs asynchronously against the target's view model.
 */
using System.Threading.Tasks;
using System.Windows;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface ITreeDragEvents
    {
        DragDropEffects OnBeginDrag(object draggedObjectViewModel, IDataObject draggedDataObject);
        DragDropEffects OnDragOver(IDataObject draggedDataObject, object targetElementViewModel);
        Task OnDrop(IDataObject draggedDataObject, object targetElementViewModel);
    }
}
