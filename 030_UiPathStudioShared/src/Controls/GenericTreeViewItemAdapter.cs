/*
 * Lets a tree list box hand drag-and-drop decisions to its DataContext when that implements
 * ITreeDragEvents; without it, drags start with no allowed effect and no drop area is offered.
 * Starting a drag passes only the first dragged item, drag-over asks the handler for an effect,
 * and drop forwards the data and target item.
 */
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Grids;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Controls
{
    public class GenericTreeViewItemAdapter : TreeListBoxItemAdapter
    {
        public override DragDropEffects InitializeDataObject(TreeListBox sourceControl, IDataObject dataObject, System.Collections.Generic.IEnumerable<object> items)
        {
            if (sourceControl.DataContext is ITreeDragEvents dropHandler)
            {
                // Only the first dragged item is passed on; further selected items are not.
                return dropHandler.OnBeginDrag(items.FirstOrDefault(), dataObject);
            }

            return DragDropEffects.None;
        }

        public override TreeItemDropArea OnDragOver(DragEventArgs e, TreeListBox targetControl, object targetItem, TreeItemDropArea dropArea)
        {
            DragDropEffects dropEffect = DragDropEffects.None;
            if (targetControl.DataContext is ITreeDragEvents dropHandler)
            {
                dropEffect = dropHandler.OnDragOver(e.Data, targetItem);
                e.Effects = dropEffect;
            }

            // Any effect other than None allows a drop onto the target item itself; the incoming
            // dropArea is not used, so before and after positions are never offered.
            return dropEffect != DragDropEffects.None ? TreeItemDropArea.On : TreeItemDropArea.None;
        }

        public override async void OnDrop(DragEventArgs e, TreeListBox targetControl, object targetItem, TreeItemDropArea dropArea)
        {
            if (targetControl.DataContext is ITreeDragEvents dropHandler)
            {
                // The method returns to its caller at this await while the handler's drop task
                // continues.
                await dropHandler.OnDrop(e.Data, targetItem);
            }
        }
    }
}
