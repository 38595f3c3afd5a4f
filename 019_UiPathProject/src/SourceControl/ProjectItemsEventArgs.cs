/*
 * Event data listing the paths an operation affected, built from one path, from a sequence, or
 * from none.
 */
using System.Collections.Generic;

// ReSharper disable CheckNamespace
namespace UiPath.Project.SourceControl
    // ReSharper restore CheckNamespace
{
    public class ProjectItemsEventArgs : ProjectOperationEventArgs
    {
        public IEnumerable<string> AffectedItems { get; private set; }

        /// <summary>
        /// Leaves AffectedItems null, so handlers must check it before enumerating.
        /// </summary>
        public ProjectItemsEventArgs(OperationType operationType)
            : base(operationType)
        {
        }

        public ProjectItemsEventArgs(string affectedItem, OperationType operationType)
            : this(operationType)
        {
            // Wraps the single path in a one-element list.
            AffectedItems = new List<string> { affectedItem };
        }

        public ProjectItemsEventArgs(IEnumerable<string> affectedItems, OperationType operationType)
            : this(operationType)
        {
            AffectedItems = affectedItems;
        }
    }
}
