using System;

namespace UiPath.Models.Client
{
    /// <summary>
    /// Argument of ProjectLoadStatusChanged event
    /// </summary>
    [Serializable]
    public class ProjectLoadStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="statusMessage"></param>
        public ProjectLoadStatusEventArgs(string statusMessage)
        {
            this.StatusMessage = statusMessage ?? throw new ArgumentNullException(nameof(statusMessage));
        }

        /// <summary>
        /// Gets the Status Message
        /// </summary>
        public string StatusMessage { get; }
    }
}
