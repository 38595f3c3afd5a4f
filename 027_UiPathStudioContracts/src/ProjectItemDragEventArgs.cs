using System;
using System.Windows;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Argument of DragInitiated event
    /// </summary>
    public class ProjectItemDragEventArgs
        : EventArgs
    {
        /// <summary>
        /// Gets the dragged item
        /// </summary>
        public IProjectItem DraggedItem { get; }

        /// <summary>
        /// Gets the IDataObject for initiating a native drag
        /// </summary>
        public IDataObject DataObject { get; }

        public ProjectItemDragEventArgs(IProjectItem item, IDataObject dataObject)
        {
            this.DraggedItem = item;
            this.DataObject = dataObject;
        }
    }
}
