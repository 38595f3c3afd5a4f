using System.Threading.Tasks;
using System;
namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Restart service for Studio
    /// </summary>
    public interface IRestartService
    {
        /// <summary>
        /// Raised when restarting studio
        /// </summary>
        event EventHandler Restarting;
        /// <summary>
        /// Verify that all prerequisites for restart are fulfilled and then raises the <see cref="Restarting"/> event before proceeding with the restart and exits studio
        /// </summary>
        Task TryRestart();

        /// <summary>
        /// Shows message dialog asking for confirmation of restart/restart cancellation.
        /// </summary>
        /// <param name="message">Message to be shown inside dialog</param>
        void ShowRestartDialog(string message);
    }
}
