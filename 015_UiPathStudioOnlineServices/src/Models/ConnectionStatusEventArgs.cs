namespace UiPath.Studio.OnlineServices.Models
{
    public sealed class ConnectionStatusEventArgs : EventArgs
    {
        public ConnectionStatusEventArgs(ConnectionStatus status, IOnlineServicesConnectionSettings settings = null)
        {
            Status = status;
            Settings = settings;
        }

        /// <summary>
        /// Gets the connection status.
        /// </summary>
        public ConnectionStatus Status { get; }

        /// <summary>
        /// Indicates if the user is signed in.
        /// </summary>
        public bool IsSignedIn { get; set; }

        /// <summary>
        /// Gets the optional connection settings. When specified, the settings should describe the new state of the connection.
        /// </summary>
        public IOnlineServicesConnectionSettings Settings { get; }
    }
}
