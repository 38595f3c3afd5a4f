// ReSharper disable CheckNamespace
namespace UiPath.Project.SourceControl
    // ReSharper restore CheckNamespace
{
    /// <summary>
    /// Move notification carrying an item's path before and after the move; the operation type is
    /// always Move.
    /// </summary>
    public class ProjectItemMovedEventArgs : ProjectOperationEventArgs
    {
        public string OldItem { get; private set; }

        public string NewItem { get; private set; }

        /// <summary>
        /// ProjectFileSystem.MoveItem raises this after the move succeeds.
        /// </summary>
        public ProjectItemMovedEventArgs(string oldItem, string newItem)
            : base(OperationType.Move)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }
    }
}
