/*
 * Declares the connector lookup contract and a shell-side extension that is told which connectors
 * a project saved or updated.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Connectors
{
    public interface IConnectorsService
    {
        /// <summary>
        /// Defaults to forceRefresh true, unlike the details and enabled queries, which default to
        /// false.
        /// </summary>
        Task<List<Connector>> GetConnectorsAsync(bool forceRefresh = true, CancellationToken cancellationToken = default);
        Task<ConnectorDetails> GetConnectorDetailsAsync(string connectorKey, bool forceRefresh = false, CancellationToken cancellationToken = default);
        Task<bool> IsConnectorsServiceEnabledAsync(bool forceRefresh = false, CancellationToken cancellationToken = default);
        /// <summary>
        /// The only member here without a refresh flag or a cancellation token.
        /// </summary>
        Task<ConnectorPackageInfo> GetConnectorPackageInfo(string connectorKey);
    }

    public interface IConnectorsShellService : IConnectorsService
    {
        /// <summary>
        /// When Connectors are added or updated, list of keys of updated connectors must be provided.
        /// </summary>
        void ConnectorsUpdated(IEnumerable<string> projectSavedConnectorKeys);
    }
}
