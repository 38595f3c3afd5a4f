using System;
using UiPath.ConnectionClient.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Shared.ConnectionClient;

/// <summary>
/// Connection client event arguments
/// </summary>
public sealed class ConnectionClientEventArgs :EventArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="changeType">Connection setting/connection change type</param>
    /// <param name="forceRefresh">Force a project compatibility refresh </param>
    public ConnectionClientEventArgs(string? connector, ConnectionChangeType changeType, bool forceRefresh = false, Connection? connection = null)
    {
        // Connector may be null when the change is not tied to one connector's scope.
        Connector = connector;
        ChangeType = changeType;
        // Defaults to false, so a refresh only happens when the sender asks for it.
        ForceRefresh = forceRefresh;
        // Only some change types carry a connection; null is allowed and is the default.
        Connection = connection;
    }
    /// <summary>
    /// The connector's scope
    /// </summary>
    public string? Connector { get; }
    
    /// <summary>
    /// The type of change from the connection client
    /// </summary>
    public ConnectionChangeType ChangeType { get; }

    /// <summary>
    /// Force refresh
    /// </summary>
    public bool ForceRefresh { get; }
    
    /// <summary>
    /// Connection Update object
    /// </summary>
    public Connection? Connection { get; }

    /// <summary>
    /// TThe type of connection change
    /// </summary>
    public enum ConnectionChangeType
    {
        /// <summary>
        /// Connection settings change
        /// </summary>
        ConnectionSettingsChanged,

        /// <summary>
        /// A new connection has been added
        /// </summary>
        ConnectionAdded,

        /// <summary>
        /// Defect activities should refetch the connection from studio
        /// </summary>
        ConnectionFixed
    }
}
