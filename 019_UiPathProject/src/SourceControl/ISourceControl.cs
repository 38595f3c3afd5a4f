/*
 * Contract for a backend that tracks a project's items. It connects to a project path, lists
 * items, edits, adds, deletes or moves them, and reports changes through events.
 */
using System;
using System.Collections.Generic;

// ReSharper disable CheckNamespace
namespace UiPath.Project.SourceControl
    // ReSharper restore CheckNamespace
{
    public interface ISourceControl
    {
        int Priority { get; }

        event EventHandler Connected;
        event EventHandler Disconnected;
        event EventHandler<ProjectOperationEventArgs> ProjectUpdated;

        void Connect(string projectPath);
        void Disconnect();
        bool IsConnected();
        IEnumerable<string> GetItems();     

        bool CanEditItem(string path);
        bool EditItem(string path);        
        bool AddItem(string path);
        bool DeleteItem(string path);
        bool MoveItem(string oldPath, string newPath);

        /// <summary>
        /// Lets callers pass in a modification made elsewhere in the project.
        /// </summary>
        void OnProjectModified(ProjectOperationEventArgs eventArgs);
    }
}
