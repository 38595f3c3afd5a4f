/*
 * Event data carrying the version control in use before and after a switch; both values are set
 * once in the constructor.
 */
using System;

namespace UiPath.Project.SourceControl
{
    public class CurrentVersionControlChangedEventArgs : EventArgs
    {
        public IVersionControl OldValue { get; private set; }
        public IVersionControl NewValue { get; private set; }

        public CurrentVersionControlChangedEventArgs(IVersionControl oldValue, IVersionControl newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
