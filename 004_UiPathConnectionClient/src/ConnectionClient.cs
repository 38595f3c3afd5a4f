using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.Caching;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using UiPath.Activities.Api.Base;
using UiPath.ConnectionClient.Contracts;
using UiPath.ConnectionClient.Helpers;
using UiPath.ConnectionClient.Telemetry;

namespace UiPath.ConnectionClient
{
    /// <summary>
    /// The Connection Client responsible for getting the Connections, Tokens and metadata
    /// </summary>
    public class ConnectionClient : IConnectionClient
    {
        private readonly IHttpConnectionServiceClient _connectionServiceClient;

        // Used to cache a connection token not for too long, in case we don't get a notification that is has expired
        private static MemoryCache _cache;

        // Used to lock the GetOrAdd to prevent concurrent actions not using the cache
        private static ConcurrentDictionary<string, SemaphoreSlim> _callLocks;

        private static ITelemetryClient _telemetryClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionClient"/> class.
        /// </summary>
        /// <param name="accessProvider">
        /// Access provider for aquiring the Execution base url and the Access token
        /// </param>
        /// <param name="telemetryClient">
        /// The optional telemetry client. If not provided, it creates a NullClient
        /// </param>
        internal ConnectionClient(IAccessProvider accessProvider, ITelemetryClient telemetryClient = null)
            : this(new HttpConnectionServiceClient(accessProvider), telemetryClient)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionClient"/> class.
        /// </summary>
        /// <param name="connectionServiceClient">The internal http client for making Connection calls</param>
        /// <param name="telemetryClient">
        /// The Telemetry Client. If not set, it will be create on build. TelemetryClientBuilder is the helping class
        /// </param>
        internal ConnectionClient(IHttpConnectionServiceClient connectionServiceClient, ITelemetryClient telemetryClient = null)
        {
            _connectionServiceClient = connectionServiceClient;

            if (telemetryClient == null)
            {
                _telemetryClient = new TelemetryClientBuilder().Build();
            }
            else
            {
                _telemetryClient = telemetryClient;
            }

            //Initialize cache
            LazyInitializer.EnsureInitialized(ref _cache, () => new MemoryCache("generic"));
            // The cache and lock table are static and created only once, so every client
            // instance shares the same entries and semaphores.
            LazyInitializer.EnsureInitialized(ref _callLocks, () => new ConcurrentDictionary<string, SemaphoreSlim>());
        }

        /// <summary>
        /// Checks if the Connection Service is available
        /// </summary>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>True if the service is available</returns>
        public async Task<bool> IsConnectionServiceEnabled(bool forceRefresh = false, CancellationToken ct = default)
        {
            // Success is cached as true. Any failure from the status call propagates out of the
            // loader instead of yielding false.
            var result = await CacheHelpers<bool>.GetValueFromCache(
                _cache,
                $"isConnectionServiceEnabled",
                async () =>
                {
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Status");
                    // The response body is not used; reaching this line without an exception is
                    // what counts as enabled.
                    await _connectionServiceClient.RequestWithRetryAsync<Status>(url, HttpMethod.Get, ct: ct)
                        .ConfigureAwait(false);
                    return true;
                },
                forceRefresh);

            // Tracked after the cache lookup, so cache hits also emit an event.
            _telemetryClient?.TrackEvent(new ConnectionServiceEnabledTelemetryEvent(result));
            return result;
        }

        /// <summary>
        /// Creates a new connections
        /// </summary>
        /// <param name="connectionRequest">The request for the new connection</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The new connection</returns>
        public async Task<Connection> CreateConnection(CreateConnectionRequest connectionRequest, CancellationToken ct = default)
        {
            // connectionRequest?.Connector lets the telemetry operation start even for a null
            // request, so the null case below is still recorded as a failure.
            using var op = _telemetryClient.StartOperation(new ConnectorTelemetryOperation(connectionRequest?.Connector));
            op.Success = true;
            if (connectionRequest == null)
            {
                op.Success = false;
                throw new ArgumentNullException(nameof(connectionRequest));
            }

            Uri url = new Uri(
                (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                + "/api/v1/Connections");
            var session = await _connectionServiceClient.RequestWithRetryAsync<Session>(
                url,
                HttpMethod.Post,
                JsonConvert.SerializeObject(connectionRequest),
                ct: ct).ConfigureAwait(false);

            // the call will throw if binary is not found
            OpenURL(session.AuthUrl);

            var sessionResult = await GetSessionStatusAsync(session.SessionId, ct).ConfigureAwait(false);
            // Polls every 500 ms until the session reports "success" or its ExpiresAt (Unix
            // milliseconds) passes. For example, ExpiresAt = now + 300000 allows about 600 polls.
            // Any other status, including a failed one, keeps polling until expiry.
            while (sessionResult.Status != "success"
                   && sessionResult.ExpiresAt > new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds())
            {
                // Cancelling ct ends the wait here with an exception rather than the timeout error
                // below.
                await Task.Delay(500, ct).ConfigureAwait(false);
                sessionResult = await GetSessionStatusAsync(session.SessionId, ct).ConfigureAwait(false);
            }

            if (sessionResult.Status == "success")
            {
                // get the connection using the id from the result
                var connection = await GetConnectionAsync(sessionResult.ConnectionId, ct).ConfigureAwait(false);
                return connection;
            }

            op.Success = false;
            // Reached only when the session expired without success; reported as a gateway
            // timeout.
            throw new ConnectionHttpException(
                System.Net.HttpStatusCode.GatewayTimeout,
                Resources.SessionExpired,
                ErrorCodes.CreateConnectionTimeout.ToString());
        }

        /// <summary>
        /// Gets an access token. In case the connection private auth config is missing is can return null
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The access token used to make request on behalf of the connection</returns>
        /// <exception cref="ArgumentNullException">When the connection Id is not set</exception>
        /// <exception cref="FolderPermissionException">When the connection folder password is missing</exception>
        public async Task<Token> GetAccessToken(string connectionId, bool forceRefresh = false, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connectionId));
            // Starts as failed so that any exception thrown below, including the argument check,
            // is recorded as a failure; it is set to true only after a value is returned.
            op.Success = false;

            if (string.IsNullOrEmpty(connectionId))
            {
                throw new ArgumentNullException(nameof(connectionId));
            }

            // Tokens are cached per connection under "{id}_token", separate from the CE token key
            // below, so the two token types never overwrite each other.
            var result = await CacheHelpers<Token>.GetValueFromCache(
                _cache,
                $"{connectionId}_token",
                async () =>
                {
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connections"
                        + "/" + connectionId + "/token?tokenType=direct");
                    return await _connectionServiceClient
                        .RequestWithRetryAsync<Token>(url, HttpMethod.Get, ct: ct)
                        .ConfigureAwait(false);
                },
                forceRefresh);
            op.Success = true;
            return result;
        }

        /// <summary>
        /// Gets fresh access token and the connection data. In this way we ensure the connection has up to date data in
        /// case it was edited and also a token that is valid for at least 30 min.
        /// Usually the GetAccessToken could return a token that is about to expire in 5 seconds, so the call to 
        /// the external API might timeout or return 401.
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The access token used to make request on behalf of the connection</returns>
        /// <exception cref="ArgumentNullException">When the connection Id is not set</exception>
        /// <exception cref="FolderPermissionException">When the connection folder password is missing</exception>
        public async Task<Token> GetFreshAccessToken(string connectionId, CancellationToken ct = default)
        {
            // The forced ping runs first so that a changed connection state is evicted from the
            // cache before a new token is fetched with forceRefresh.
            await CheckConnectionInternal(connectionId, true, ct).ConfigureAwait(false);
            return await GetAccessToken(connectionId, true, ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets an access token for the Connector
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The access token used to make request on behalf of the connection</returns>
        /// <exception cref="ArgumentNullException">When the connection Id is not set</exception>
        public async Task<CEToken> GetCEAccessToken(string connectionId, bool forceRefresh = false, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connectionId));
            op.Success = false;

            if (string.IsNullOrEmpty(connectionId))
            {
                throw new ArgumentNullException(nameof(connectionId));
            }

            // Cached under "{id}_token_CE"; the request omits tokenType=direct and so targets a
            // different token from GetAccessToken.
            var result = await CacheHelpers<CEToken>.GetValueFromCache(
                _cache,
                $"{connectionId}_token_CE",
                async () =>
                {
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connections"
                        + "/" + connectionId + "/token");
                    return await _connectionServiceClient
                        .RequestWithRetryAsync<CEToken>(url, HttpMethod.Get, ct: ct)
                        .ConfigureAwait(false);
                },
                forceRefresh);
            op.Success = true;
            return result;
        }

        /// <summary>
        /// Returns the connection.
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The connection</returns>
        /// <exception cref="ArgumentNullException">When the connection Id is not set</exception>
        public async Task<Connection> GetConnectionAsync(string connectionId, CancellationToken ct = default)
        {
            return await GetConnectionAsync(connectionId, ct, false);
        }

        /// <summary>
        /// Returns the connection.
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="ct">cancellation token</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <returns>The connection</returns>
        /// <exception cref="ArgumentNullException">When the connection Id is not set</exception>
        public async Task<Connection> GetConnectionAsync(string connectionId, CancellationToken ct, bool forceRefresh)
        {
            return await GetConnectionAsync(connectionId, ct, forceRefresh, false);
        }

        /// <summary>
        /// Returns the connection, optionally including its configuration.
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="ct">cancellation token</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="includeConfig">If set, the connection configuration is included</param>
        /// <returns>The connection</returns>
        /// <exception cref="ArgumentNullException">When the connection Id is not set</exception>
        public async Task<Connection> GetConnectionAsync(string connectionId, CancellationToken ct, bool forceRefresh, bool includeConfig)
        {
            // the operation needs to stay open for the cache call
            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connectionId));
            op.Success = true;

            var parameters = "";
            if (includeConfig)
            {
                parameters = "?includeConfigs=true";
            }

            // The cache key includes the query string, so the plain and config-including forms of
            // one connection are cached separately but share one lock, keyed by the bare id.
            return await CacheHelpers<Connection>.GetValueFromCache(
                _cache,
                $"{connectionId}{parameters}",
                async () =>
                {
                    // Set to false only when the loader actually runs; a cache hit leaves the
                    // operation marked successful.
                    op.Success = false;
                    // The id is validated only inside the loader, so a cached entry under an empty
                    // key would be returned without this check.
                    if (string.IsNullOrEmpty(connectionId))
                    {
                        throw new ArgumentNullException(nameof(connectionId));
                    }

                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connections"
                        + "/"
                        + connectionId
                        + parameters);
                    var result = await _connectionServiceClient
                        .RequestWithRetryAsync<Connection>(url, HttpMethod.Get, ct: ct)
                        .ConfigureAwait(false);
                    op.Success = true;
                    return result;
                },
                CacheHelpers<Connection>.GetExpiryDate(),
                GetCacheSemaphoreLock(connectionId),
                forceRefresh);
        }

        /// <summary>
        /// Returns the user's default connection for a connector.
        /// </summary>
        /// <param name="connector">the connector's key or name</param>
        /// <param name="ct">Cancellation token</param>
        /// <returns>
        /// user's default connection
        /// </returns>
        public async Task<Connection> GetDefaultConnectionAsync(string connector, CancellationToken ct = default)
        {
            return await GetDefaultConnectionAsync(connector, ct, false);
        }

        /// <summary>
        /// Returns the user's default connection for a connector.
        /// </summary>
        /// <param name="connector">the connector's key or name</param>
        /// <param name="ct">Cancellation token</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <returns>
        /// user's default connection
        /// </returns>
        public async Task<Connection> GetDefaultConnectionAsync(string connector, CancellationToken ct, bool forceRefresh)
        {
            // The null-conditional call leaves op null if no telemetry client is set, and the next
            // line would then throw; other methods call StartOperation directly.
            using var op = _telemetryClient?.StartOperation(new ConnectorTelemetryOperation(connector));
            op.Success = true;

            return await CacheHelpers<Connection>.GetValueFromCache(
                _cache,
                $"{connector}_default",
                async () =>
                {
                    // Checked inside the loader, so an empty connector is only rejected when no
                    // cached "_default" entry exists for it.
                    if (string.IsNullOrEmpty(connector))
                    {
                        throw new ArgumentNullException(nameof(connector));
                    }

                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connectors"
                        + "/"
                        + connector
                        + "/connection");
                    // Only request failures mark the operation as unsuccessful; the argument
                    // exception above leaves it marked successful.
                    try
                    {
                        return await _connectionServiceClient
                        .RequestWithRetryAsync<Connection>(url, HttpMethod.Get, ct: ct)
                        .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Returns all connections for a specific connectors
        /// </summary>
        /// <param name="connector">the connector's key</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">Cancellation token</param>
        /// <returns>
        /// users connections for a connector
        /// </returns>
        public async Task<IEnumerable<Connection>> ListConnectionsAsync(string connector, bool forceRefresh, CancellationToken ct)
        {
            using var op = _telemetryClient.StartOperation(new ConnectorTelemetryOperation(connector));
            op.Success = true;

            return await CacheHelpers<IEnumerable<Connection>>.GetValueFromCache(
                _cache,
                $"{connector}_all",
                async () =>
                {
                    if (string.IsNullOrEmpty(connector))
                    {
                        throw new ArgumentNullException(nameof(connector));
                    }

                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connectors"
                        + "/"
                        + connector
                        + "/connections");
                    try
                    {
                        return await _connectionServiceClient
                       .RequestWithRetryAsync<IEnumerable<Connection>>(url, HttpMethod.Get, ct: ct)
                       .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Returns all connections for a specific connectors
        /// </summary>
        /// <param name="connector">the connector's key</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">Cancellation token</param>
        /// <returns>
        /// users connections for a connector
        /// </returns>
        public async Task<IEnumerable<Connection>> ListConnectionsInFoldersAsync(string connector, bool forceRefresh = false, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new ConnectorTelemetryOperation(connector));
            op.Success = true;

            return await CacheHelpers<IEnumerable<Connection>>.GetValueFromCache(
                _cache,
                $"{connector}_folders_all",
                async () =>
                {
                    if (string.IsNullOrEmpty(connector))
                    {
                        throw new ArgumentNullException(nameof(connector));
                    }

                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connectors"
                        + "/"
                        + connector
                        + "/connections?allFolders=true");
                    try
                    {
                        return await _connectionServiceClient
                       .RequestWithRetryAsync<IEnumerable<Connection>>(url, HttpMethod.Get, ct: ct)
                       .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Returns all connections
        /// </summary>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">Cancellation token</param>
        /// <returns>
        /// users connections for a connector
        /// </returns>
        public async Task<IEnumerable<Connection>> ListAllConnectionsAsync(bool forceRefresh = false, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new BaseTelemetryOperation());
            op.Success = true;

            // A fixed key holds all connections across folders; only forceRefresh bypasses it.
            return await CacheHelpers<IEnumerable<Connection>>.GetValueFromCache(
                _cache,
                $"folders_all",
                async () =>
                {
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/connections?allFolders=true");
                    try
                    {
                        return await _connectionServiceClient
                       .RequestWithRetryAsync<IEnumerable<Connection>>(url, HttpMethod.Get, ct: ct)
                       .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Gets all connections.
        /// </summary>
        /// <param name="connector">connector key or name</param>
        /// <param name="ct">Cancellation token</param>
        /// <returns>
        /// user's connections
        /// </returns>
        public async Task<IEnumerable<Connection>> ListConnectionsAsync(string connector, CancellationToken ct = default)
        {
            return await ListConnectionsAsync(connector, false, ct);
        }

        /// <summary>
        /// Gets the elements base url
        /// </summary>
        /// <param name="ct">cancellation token</param>
        /// <returns>base url</returns>
        public async Task<string> GetElementsUrl(CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new BaseTelemetryOperation());
            op.Success = false;
            var result = await _connectionServiceClient.GetElementsServiceUrl(ct).ConfigureAwait(false);
            op.Success = true;
            return result;
        }

        /// <summary>
        /// Gets a debug event for a connection
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="request">request params</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>the debug event</returns>
        public async Task<GetDebugEventResponse> GetDebugEvent(string connectionId, GetDebugEventRequest request, CancellationToken ct = default)
        {
            // Resolved through the cache, so the element instance id and connector key used below
            // may come from a cached connection.
            var connection = await GetConnectionAsync(connectionId, ct);

            return await GetDebugEvent(connection, request, ct);
        }

        /// <summary>
        /// Gets a debug event for a connection
        /// </summary>
        /// <param name="connection">the connection</param>
        /// <param name="request">request params</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>the debug event</returns>
        public async Task<GetDebugEventResponse> GetDebugEvent(Connection connection, GetDebugEventRequest request, CancellationToken ct = default)
        {
            // Arguments are checked before the telemetry operation starts, so these failures are
            // not recorded as operations.
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connection.Id));
            op.Success = false;
            var elementUrl = await _connectionServiceClient.GetElementsServiceUrl(ct).ConfigureAwait(false);
            var url = new Uri($"{elementUrl}/v3/element/instances/{connection.ElementInstanceId}/elements/{connection.Connector.Key}/events/debug");
            // Camel case matches the property naming of the elements service, which differs from
            // the default serialization used for connection requests.
            var debugProperties = JsonConvert.SerializeObject(request, new JsonSerializerSettings() { ContractResolver = new DefaultContractResolver() { NamingStrategy = new CamelCaseNamingStrategy() } });
            var result = await _connectionServiceClient
                        .RequestWithRetryAsync<GetDebugEventResponse>(url, HttpMethod.Post, debugProperties, ct: ct)
                        .ConfigureAwait(false);
            op.Success = true;
            return result;
        }

        /// <summary>
        /// Gets all connectors
        /// </summary>
        /// <param name="ct">Cancellation token</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <returns>
        /// connectors
        /// </returns>
        public async Task<IEnumerable<Connector>> ListConnectorsAync(CancellationToken ct = default, bool forceRefresh = false)
        {
            using var op = _telemetryClient.StartOperation(new ConnectorTelemetryOperation("GetAllConnectors"));
            op.Success = true;

            return await CacheHelpers<IEnumerable<Connector>>.GetValueFromCache(
                _cache,
                "GetAllConnectors",
                async () =>
                {
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connectors");
                    try
                    {
                        return await _connectionServiceClient
                       .RequestWithRetryAsync<IEnumerable<Connector>>(url, HttpMethod.Get, ct: ct)
                       .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Gets the metadata of a connector.
        /// </summary>
        /// <param name="connectorKey">connector key or name</param>
        /// <param name="ct">cancellation token</param>
        /// <param name="forceRefresh">Gets fresh metadata ignoring cache</param>
        /// <returns>connector metadata</returns>
        public async Task<ConnectorMetadata> GetConnectorMetadataAsync(string connectorKey, CancellationToken ct = default, bool forceRefresh = false)
        {
            using var op = _telemetryClient.StartOperation(new ConnectorTelemetryOperation(connectorKey));
            op.Success = true;
            return await CacheHelpers<ConnectorMetadata>.GetValueFromCache(
                _cache,
                $"{connectorKey}_GetConnectorMetadata",
                async () =>
                {
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                        + "/api/v1/Connectors"
                        + "/"
                        + connectorKey
                        + "/metadata");
                    try
                    {
                        return await _connectionServiceClient
                       .RequestWithRetryAsync<ConnectorMetadata>(url, HttpMethod.Get, ct: ct)
                       .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Gets the activities of a connector.
        /// </summary>
        /// <param name="connectorKey">connector key or name</param>
        /// <param name="ct">cancellation token</param>
        /// <param name="forceRefresh">Gets fresh metadata ignoring cache</param>
        /// <returns>connector activities</returns>
        public async Task<IEnumerable<ConnectorActivity>> GetConnectorActivitiesAsync(string connectorKey, CancellationToken ct = default, bool forceRefresh = false)
        {
            using var op = _telemetryClient.StartOperation(new ConnectorTelemetryOperation(connectorKey));
            op.Success = true;
            return await CacheHelpers<IEnumerable<ConnectorActivity>>.GetValueFromCache(
                _cache,
                $"{connectorKey}_GetConnectorActivities",
                async () =>
                {
                    // Activities come from the elements service URL, not the connection service
                    // URL.
                    Uri url = new Uri(
                        (await _connectionServiceClient.GetElementsServiceUrl(ct).ConfigureAwait(false))
                        + "/v3/element/elements"
                        + "/" + connectorKey
                        + "/activities");
                    try
                    {
                        return await _connectionServiceClient
                       .RequestWithRetryAsync<IEnumerable<ConnectorActivity>>(url, HttpMethod.Get, ct: ct)
                       .ConfigureAwait(false);
                    }
                    catch
                    {
                        op.Success = false;
                        throw;
                    }
                },
                forceRefresh);
        }

        /// <summary>
        /// Gets the connection status
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>If the connection is Valid or Invalid</returns>
        /// <exception cref="ArgumentNullException">Throws if connection id is not set</exception>
        public Task<ConnectionStatus> CheckConnection(string connectionId, CancellationToken ct = default)
        {
            return CheckConnectionInternal(connectionId, false, ct);
        }

        /// <summary>
        /// Gets the Authorization url for connectors that use OAuth and opens it in the default browser
        /// </summary>
        /// <param name="connectionId">The connection identifier</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The connection updated</returns>
        public async Task<Connection> FixConnection(string connectionId, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connectionId));
            op.Success = false;
            Uri url = new Uri(
                (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                + "/api/v1/Connections"
                + "/"
                + connectionId
                + "/auth");
            // Unlike CreateConnection, this request is sent without ct, so cancellation takes
            // effect only from the polling below.
            var session = await _connectionServiceClient.RequestWithRetryAsync<Session>(url, HttpMethod.Post).ConfigureAwait(false);

            // the call will throw if binary is not found
            OpenURL(session.AuthUrl);

            var sessionResult = await GetSessionStatusAsync(session.SessionId, ct).ConfigureAwait(false);
            // Same polling rule as CreateConnection: every 500 ms until "success" or until
            // ExpiresAt in Unix milliseconds passes.
            while (sessionResult.Status != "success"
                   && sessionResult.ExpiresAt > new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds())
            {
                await Task.Delay(500, ct).ConfigureAwait(false);
                sessionResult = await GetSessionStatusAsync(session.SessionId, ct).ConfigureAwait(false);
            }

            if (sessionResult.Status == "success")
            {
                // get the connection using the id from the result
                var connection = await GetConnectionAsync(sessionResult.ConnectionId, ct).ConfigureAwait(false);

                return connection;
            }

            op.Success = false;
            // The same timeout error code as CreateConnection is reused here.
            throw new ConnectionHttpException(
                System.Net.HttpStatusCode.GatewayTimeout,
                Resources.SessionExpired,
                ErrorCodes.CreateConnectionTimeout.ToString());
        }

        /// <summary>
        /// Gets connection metadata. Will be removed.
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="forceRefresh">If set, the request will bypass Cache</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The metadata</returns>
        /// <exception cref="ArgumentNullException">When the connection element instance id not set</exception>
        [Obsolete("Use GetConnectionAsync with includeConfig = true")]
        public async Task<ConnectionMetadata> GetConnectionMetadata(Connection connection, bool forceRefresh = false, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connection?.Id));
            op.Success = true;

            // Throws when either the connection or its ElementInstanceId is null or empty; the
            // cache key depends on that id.
            if (string.IsNullOrEmpty(connection?.ElementInstanceId))
            {
                throw new ArgumentNullException(nameof(connection.ElementInstanceId));
            }

            // Keyed by element instance id rather than connection id, so it is not evicted by
            // CheckConnectionInternal.
            var key = $"{connection.ElementInstanceId}_GetConnectionMetadata";
            return await CacheHelpers<ConnectionMetadata>.GetValueFromCache(
                _cache,
                $"{key}",
                async () =>
                    {
                        op.Success = false;
                        Uri url = new Uri(
                            (await _connectionServiceClient.GetElementsServiceUrl(ct).ConfigureAwait(false))
                            + "/elements/api-v2/instances"
                            + "/" + connection.ElementInstanceId);
                        var result = await _connectionServiceClient
                            .RequestWithRetryAsync<ConnectionMetadata>(url, HttpMethod.Get, ct: ct)
                            .ConfigureAwait(false);

                        op.Success = true;
                        return result;
                    },
                forceRefresh);
        }

        /// <summary>
        /// Calls the check connection and updates the cache.
        /// </summary>
        /// <param name="connectionId">Connection Id</param>
        /// <param name="forceRefresh">force refresh connection from remote</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>the status of the connection</returns>
        /// <exception cref="ArgumentNullException">If the connection Id is null</exception>
        private async Task<ConnectionStatus> CheckConnectionInternal(string connectionId, bool forceRefresh = false, CancellationToken ct = default)
        {
            using var op = _telemetryClient.StartOperation(new ConnectionTelemetryOperation(connectionId));
            op.Success = false;
            if (string.IsNullOrEmpty(connectionId))
            {
                throw new ArgumentNullException(nameof(connectionId));
            }

            var parameters = "";
            if (forceRefresh)
            {
                parameters = "?forceRefresh=true";
            }

            // The ping bypasses the cache entirely; forceRefresh here only adds the query flag
            // asking the service itself to refresh.
            var connectionServiceUrl = await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false);
            Uri url = new Uri(
                $"{connectionServiceUrl}"
                + "/api/v1/Connections"
                + "/"
                + connectionId
                + "/ping"
                + parameters);
            var result = await _connectionServiceClient
                .RequestWithRetryAsync<ConnectionStatus>(url, HttpMethod.Get, ct: ct)
                .ConfigureAwait(false);

            // Evicts the cached connection only when its State differs from the status just
            // returned by the ping, ignoring case, so the next GetConnectionAsync refetches it.
            // Only the key equal to the bare connection id is checked; the "?includeConfigs=true"
            // entry is left as is.
            await CacheHelpers<Connection>.ClearValueFromCache(
                _cache,
                connectionId,
                GetCacheSemaphoreLock(connectionId),
                c => !string.Equals(c.State, result.Status, StringComparison.InvariantCultureIgnoreCase)).ConfigureAwait(false);
            op.Success = true;
            return result;
        }

        /// <summary>
        /// Gets the session status.
        /// </summary>
        /// <param name="sessionId">The session id</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>The status</returns>
        /// <exception cref="ArgumentNullException">Throws for invalid session id</exception>
        private async Task<SessionStatus> GetSessionStatusAsync(string sessionId, CancellationToken ct = default)
        {
            if (string.IsNullOrEmpty(sessionId))
            {
                throw new ArgumentNullException(nameof(sessionId));
            }

            Uri url = new Uri(
                (await _connectionServiceClient.GetConnectionServiceUrl(ct).ConfigureAwait(false))
                + "/api/v1/Sessions"
                + "/" + sessionId);
            return await _connectionServiceClient.RequestWithRetryAsync<SessionStatus>(url, HttpMethod.Get, ct: ct).ConfigureAwait(false);
        }

        /// <summary>
        /// Open a url in the default browser
        /// </summary>
        /// <param name="url">The link to open</param>
        private static void OpenURL(string url)
        {
            // Windows goes through the shell to open the default handler for the URL; Unix and
            // macOS call their standard opener command.
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    // throws InvalidOperationException if weird stuff happens on Windows
                    // that will be caught and handled as a system exception
                    Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true })?.Dispose();
                    break;
                case PlatformID.Unix:
                    // throws Win32Exception if not installed on Unix
                    // that will be caught and handled as a system exception
                    Process.Start("xdg-open", url)?.Dispose();
                    break;
                case PlatformID.MacOSX:
                    // throws Win32Exception if not installed on Mac
                    // that will be caught and handled as a system exception
                    Process.Start("open", url)?.Dispose();
                    break;
                // Any other platform, for example Xbox or older Win32 variants, fails before
                // polling starts.
                default:
                    // custom Exception won't be handled as a system exception, it will be handled as platform not supported
                    throw new PlatformNotSupportedException("This platform is not supported.");
            }
        }

        /// <summary>
        /// One semaphore per key, created on first use and never removed, so the table grows with
        /// each distinct connection id seen. The count of 1 lets only one load or clear for that
        /// key run at a time.
        /// </summary>
        private static SemaphoreSlim GetCacheSemaphoreLock(string key) =>
            _callLocks.GetOrAdd(key, _ => new SemaphoreSlim(1));
    }
}
