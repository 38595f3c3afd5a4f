using System;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Argument of StateChanged event.
    /// </summary>
    public class ExecutionStateChangedEventArgs
    {
        /// <summary>
        /// Gets whether the state change was requested from the debug toolbar
        /// </summary>
        public bool IsDebugging { get; set; }

        /// <summary>
        /// Gets whether the state change was requested due to a restart flow
        /// </summary>
        public bool IsRestarting { get; set; }

        /// <summary>
        /// Gets or sets the path of the document which triggered the state change,
        /// when enetering breakpoint state.
        /// </summary>
        public string DocumentPath { get; set; }

        /// <summary>
        /// Gets or sets the activity Uid which triggered the state change,
        /// when enetering breakpoint state.
        /// </summary>
        public string ActivityId { get; set; }

        /// <summary>
        /// Represents the execution state
        /// </summary>
        public ExecutionState State { get; set; }

        /// <summary>
        /// Read only trace persistence instance id
        /// </summary>
        public Guid PersistenceInstanceId { get; set; }

        /// <summary>
        /// Whether the debugged project is in exception state
        /// </summary>
        public bool HasException { get; set; }

        public ExecutionStateChangedEventArgs()
        {
        }
    }
}
