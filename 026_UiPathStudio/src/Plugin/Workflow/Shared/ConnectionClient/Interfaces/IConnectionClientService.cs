/*
 * Declares an asynchronous contract for connectors and connections: checking whether the service
 * is enabled, listing, creating, checking and fixing connections, plus one synchronous management
 * call. The list and check queries take a forceRefresh flag that defaults to false. Only the
 * enabled check and the list queries take a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using UiPath.ConnectionClient.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Shared.ConnectionClient.Interfaces
{
    public interface IConnectionClientService
    {
        /// <summary>
        /// Changes to connections are announced through this event. Handlers receive
        /// ConnectionClientEventArgs.
        /// </summary>
        event EventHandler<ConnectionClientEventArgs> ConnectionsChanged;

        Task<bool> IsConnectionServiceEnabledAsync(bool forceRefresh = false, CancellationToken ct = default);

        Task<IEnumerable<Connector>> ListConnectorsAsync(bool forceRefresh = false, CancellationToken ct = default);

        Task<Connection> CreateConnectionAsync(string connector);

        void ManageConnections();

        Task<IEnumerable<Connection>> ListConnectionsAsync(string connector, bool forceRefresh = false, CancellationToken ct = default);

        Task<IEnumerable<Connection>> ListAllConnectionsAsync(bool forceRefresh = false, CancellationToken ct = default);

        Task<bool> IsConnectionBrokenAsync(string connectionId, bool forceRefresh = false);

        Task<Connection> FixConnectionAsync(string connectionId);
    }
}
