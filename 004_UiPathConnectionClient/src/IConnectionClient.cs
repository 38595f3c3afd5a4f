using UiPath.ConnectionClient.Contracts;

namespace UiPath.ConnectionClient;

/// <summary>
/// The Integration Service connections as an activity sees them: connections, connectors, their
/// tokens and metadata (implemented by ConnectionClient, built by ConnectionClientBuilder).
/// </summary>
public interface IConnectionClient
{
    Task<bool> IsConnectionServiceEnabled(bool forceRefresh = false, CancellationToken ct = default);
    Task<Connection> CreateConnection(CreateConnectionRequest connectionRequest, CancellationToken ct = default);
    Task<Token> GetAccessToken(string connectionId, bool forceRefresh = false, CancellationToken ct = default);
    Task<Token> GetFreshAccessToken(string connectionId, CancellationToken ct = default);
    Task<CEToken> GetCEAccessToken(string connectionId, bool forceRefresh = false, CancellationToken ct = default);
    Task<Connection> GetConnectionAsync(string connectionId, CancellationToken ct = default);
    Task<Connection> GetConnectionAsync(string connectionId, CancellationToken ct, bool forceRefresh);
    Task<Connection> GetConnectionAsync(string connectionId, CancellationToken ct, bool forceRefresh, bool includeConfig);
    Task<Connection> GetDefaultConnectionAsync(string connector, CancellationToken ct = default);
    Task<Connection> GetDefaultConnectionAsync(string connector, CancellationToken ct, bool forceRefresh);
    Task<IEnumerable<Connection>> ListConnectionsAsync(string connector, bool forceRefresh, CancellationToken ct);
    Task<IEnumerable<Connection>> ListConnectionsAsync(string connector, CancellationToken ct = default);
    Task<IEnumerable<Connection>> ListConnectionsInFoldersAsync(string connector, bool forceRefresh = false, CancellationToken ct = default);
    Task<IEnumerable<Connection>> ListAllConnectionsAsync(bool forceRefresh = false, CancellationToken ct = default);
    Task<string> GetElementsUrl(CancellationToken ct = default);
    Task<GetDebugEventResponse> GetDebugEvent(string connectionId, GetDebugEventRequest request, CancellationToken ct = default);
    Task<GetDebugEventResponse> GetDebugEvent(Connection connection, GetDebugEventRequest request, CancellationToken ct = default);
    Task<IEnumerable<Connector>> ListConnectorsAync(CancellationToken ct = default, bool forceRefresh = false);
    Task<ConnectorMetadata> GetConnectorMetadataAsync(string connectorKey, CancellationToken ct = default, bool forceRefresh = false);
    Task<IEnumerable<ConnectorActivity>> GetConnectorActivitiesAsync(string connectorKey, CancellationToken ct = default, bool forceRefresh = false);
    Task<ConnectionStatus> CheckConnection(string connectionId, CancellationToken ct = default);
    Task<Connection> FixConnection(string connectionId, CancellationToken ct = default);
    [Obsolete("Use GetConnectionAsync with includeConfig = true")]
    Task<ConnectionMetadata> GetConnectionMetadata(Connection connection, bool forceRefresh = false, CancellationToken ct = default);
}
