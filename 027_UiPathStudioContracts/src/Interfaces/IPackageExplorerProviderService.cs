/*
 * Gives a package explorer access to connectors. It lists connectors, fetches details and package
 * info by connector key, checks whether the connectors service is enabled, and saves chosen
 * connector keys into the project. The connectors service is supplied through a setter.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Connectors;

namespace UiPath.Studio.Contracts.Interfaces
{
  public interface IPackageExplorerProviderService
  {
    bool AreConnectorsEnabled { get; }

    void SetConnectorsService(IConnectorsShellService connectorsService);

    /// <summary>
    /// forceRefresh defaults to true here and in the other async queries, so callers get fresh data
    /// unless they pass false.
    /// </summary>
    Task<IEnumerable<Connector>> GetConnectorsAsync(bool forceRefresh = true, CancellationToken cancellationToken = default);

    Task<ConnectorDetails> GetConnectorDetailsAsync(string connectorKey, bool forceRefresh = true, CancellationToken cancellationToken = default);

    bool SaveConnectorsToProject(IEnumerable<string> connectorKeys, CancellationToken cancellationToken = default);

    bool IsConnectorAddedToProject(string connectorKey);

    Task<bool> IsConnectorsServiceEnabledAsync(bool forceRefresh = true, CancellationToken cancellationToken = default);

    Task<ConnectorPackageInfo> GetConnectorPackageInfo(string connectorKey);
  }
}
