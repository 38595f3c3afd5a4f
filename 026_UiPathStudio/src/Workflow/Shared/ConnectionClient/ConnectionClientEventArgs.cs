/*
 * Read-only event payload describing a connection change: the connector, the kind of change, a
 * ForceRefresh flag and, optionally, the affected connection.
 */
using System;
using UiPath.ConnectionClient.Contracts;

namespace UiPath.Studio.Workflow.Shared.ConnectionClient;

public sealed class ConnectionClientEventArgs : EventArgs
{
    /// <summary>
    /// Only connector and changeType are required. ForceRefresh defaults to false and Connection to
    /// null.
    /// </summary>
    public ConnectionClientEventArgs(string connector, ConnectionChangeType changeType,
        bool forceRefresh = false, Connection connection = null)
    {
        Connector = connector;
        ChangeType = changeType;
        ForceRefresh = forceRefresh;
        Connection = connection;
    }

    public string Connector { get; }

    public ConnectionChangeType ChangeType { get; }

    public bool ForceRefresh { get; }

    public Connection Connection { get; }

    public enum ConnectionChangeType
    {
        ConnectionSettingsChanged,
        ConnectionAdded,
        ConnectionFixed
    }
}
