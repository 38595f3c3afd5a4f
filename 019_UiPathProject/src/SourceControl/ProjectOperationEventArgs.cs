/*
 * Base event data recording which OperationType happened; the moved-item and items subclasses add
 * the paths involved.
 */
using System;

// ReSharper disable CheckNamespace
namespace UiPath.Project.SourceControl
    // ReSharper restore CheckNamespace
{
    public class ProjectOperationEventArgs : EventArgs
    {
        public OperationType OperationType { get; private set; }

        public ProjectOperationEventArgs(OperationType operationType)
        {
            OperationType = operationType;
        }
    }
}
