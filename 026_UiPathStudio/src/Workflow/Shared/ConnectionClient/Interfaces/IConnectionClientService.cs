using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.ConnectionClient.Contracts;

namespace UiPath.Studio.Workflow.Shared.ConnectionClient.Interfaces;

public interface IConnectionClientService
{
    event EventHandler<ConnectionClientEventArgs> ConnectionsChanged;

    /// <summary>
    /// The UI/UX designer needs to be aware whether this backend service is available or not,
    /// in order to disable/hide UI components that might trigger errors nonetheless.
    /// By default, the connect service is disabled.
    /// </summary>
    /// <returns></returns>
    Task<bool> IsConnectionServiceEnabledAsync(
        bool forceRefresh = false,
        CancellationToken ct = default);

    /// <summary>
    /// List supported connectors
    /// </summary>
    /// <returns></returns>
    Task<IEnumerable<Connector>> ListConnectorsAsync(bool forceRefresh = false, CancellationToken ct = default);
    /// <summary>
    /// Opens the Connection Service UI for user to add new connections
    /// </summary>
    /// <returns></returns>
    /// <param name="connector">Filter by this connector. Leave empty to have Connection Service Manager as a connector hub</param>
    /// <returns></returns>
    Task<Connection> CreateConnectionAsync(string connector);

    /// <summary>
    /// Opens the Connection Service UI for user to manage existing connections.
    /// This is expected to be a non-blocking method because
    /// user can modify connections using UI/UX for an undefined amount of time
    /// (upon several minutes) whilst other subsequent calls of the library
    /// are expected to respond within the same timing constraints.
    /// The UI/UX can receive notifications about connection changes.
    /// See WithDesignerConnectionChangedSubscriber DependencyInjector
    /// </summary>
    /// <returns></returns>
    void ManageConnections();

    /// <summary>
    /// Lists the connections filtered by a connector
    /// </summary>
    /// <param name="connector">Filter by this connector. Leave empty to list all connections.</param>
    /// <param name="forceRefresh"></param>
    /// <returns></returns>
    Task<IEnumerable<Connection>> ListConnectionsAsync(string connector, bool forceRefresh = false, CancellationToken ct = default);

    /// <summary>
    /// List connections of each connector
    /// </summary>
    /// <param name="forceRefresh">Force fetch from upstream</param>
    /// <param name="ct"></param>
    /// <returns></returns>
    Task<IEnumerable<Connection>> ListAllConnectionsAsync(bool forceRefresh = false, CancellationToken ct = default);
    /// <summary>
    /// Tells whether a connection is broken i.e. cannot be used anymore due to some underlying factor 
    /// e.g. connections using outdated credentials)
    /// </summary>
    /// <param name="connectionId"></param>
    /// <returns>
    /// True if and only if the connection exists and is broken
    /// </returns>
    Task<bool> IsConnectionBrokenAsync(string connectionId, bool forceRefresh = false);

    /// <summary>
    /// Fixes a connection
    /// </summary>
    /// <param name="connectionId"></param>
    /// <returns></returns>
    Task<Connection> FixConnectionAsync(string connectionId);
}
