/*
 * Connection settings that hold the server URL, organization, tenant and user details, and build
 * resource, app, service and cloud-service URLs from them. UpdateUrls must run before
 * GetCloudServiceUriAsync. It normalizes ServerUrl, selects cloud or on-premises URLs, and stores
 * the resolver that later cloud lookups use. Resolved cloud service URLs are cached per service
 * name until the next UpdateUrls. Equality is checked by reflection over the public properties.
 */
using UiPath.Shared.Extensions;
using UiPath.Studio.OnlineServices.Services;

namespace UiPath.Studio.OnlineServices.Models
{
    public sealed record OnlineServicesConnectionSettings : IOnlineServicesConnectionSettings
    {
        /// <summary>
        /// Cache of resolved service URLs keyed by service name. Null results are cached too, so a
        /// failed lookup is not retried until UpdateUrls clears the cache.
        /// </summary>
        private readonly Dictionary<string, string> _cloudUrlsDictionary = new();
        private Services.IUserOperationsService _userOperations;
        private Func<string, Task<string>> _resourceUrlResolver;

        public ConnectionStatus Status { get; set; }

        public bool IsCloud { get; set; }

        public bool IsServiceFabric { get; set; }

        public string ServerUrl { get; set; }

        public bool HasData => !string.IsNullOrEmpty(ServerUrl);

        public Version ApiVersion { get; set; }

        public string Organization { get; set; }

        public string OrganizationLogicalName { get; set; }

        public string OrganizationId { get; set; }

        public string Tenant { get; set; }

        public string TenantId { get; set; }

        public string CloudUserId { get; set; }

        public bool HasLoggedInUser { get; set; }

        public string UserName { get; set; }

        public string UserEmailAddress { get; set; }

        /// <summary>
        /// Defaults to the non-cloud URL set. If UpdateUrls receives a null or empty server URL,
        /// this value is left unchanged.
        /// </summary>
        public IOnlineServicesUrls OnlineServicesUrls { get; set; } = Models.OnlineServicesUrls.Create(false);

        public string InstallationId { get; set; }

        public string TelemetryClusterId { get; set; }

        public Exception Error { get; set; }

        public string UserFirstName { get; set; }

        public string UserLastName { get; set; }

        public void UpdateUrls(string serverUrl, Services.IUserOperationsService userOperations)
        {
            UpdateUrls(serverUrl, scope => userOperations.GetResourceUrl(new(scope)));
            // This must come after the call above, because that overload resets _userOperations to
            // null.
            _userOperations = userOperations;
        }

        public void UpdateUrls(string serverUrl, Func<string, Task<string>> resourceUrlResolver)
        {
            _resourceUrlResolver = resourceUrlResolver;
            _userOperations = null;
            _cloudUrlsDictionary.Clear();
            // Trailing slashes are removed so the suffix check and the slicing below work on a
            // consistent form.
            ServerUrl = serverUrl?.TrimEnd('/');
            if (!HasData)
            {
                return;
            }
            var isCloudConnection = ServerUrl.EndsWith(Models.OnlineServicesUrls.OrchestratorPartialUrl);
            if (isCloudConnection)
            {
                // Strips the Orchestrator suffix and any slash before it. The cloud server URL
                // then points at the base that sits in front of that suffix.
                ServerUrl = ServerUrl[..^Models.OnlineServicesUrls.OrchestratorPartialUrl.Length].TrimEnd('/');
            }
            OnlineServicesUrls = Models.OnlineServicesUrls.Create(isCloudConnection);
        }

        public string GetResourceUrl(string partialUrl)
        {
            return GetResourceUrl(ServerUrl, partialUrl);
        }

        public static string GetResourceUrl(string serverUrl, string partialUrl)
        {
            // Trimming the leading slash keeps the Uri combination relative to the server path
            // instead of the host root.
            partialUrl = partialUrl?.TrimStart('/');
            if (string.IsNullOrEmpty(partialUrl))
            {
                return serverUrl;
            }
            serverUrl ??= string.Empty;
            if (!serverUrl.EndsWith("/"))
            {
                serverUrl += "/";
            }
            return new Uri(new Uri(serverUrl), partialUrl).ToString();
        }

        public string GetAppUrl(string partialAppUrl)
        {
            if (string.IsNullOrEmpty(ServerUrl))
            {
                return null;
            }

            var appUrl = ServerUrl.RemoveTrailingSlash();
            appUrl = appUrl.Substring(0, appUrl.LastIndexOf("/"));
            return string.IsNullOrEmpty(partialAppUrl) ? appUrl : appUrl + partialAppUrl;
        }

        public string GetServiceUrl(string partialServiceUrl)
        {
            if (string.IsNullOrEmpty(ServerUrl))
            {
                return null;
            }
            var uriBuilder = new UriBuilder(ServerUrl);
            // The partial path is concatenated verbatim, so it must supply its own leading slash.
            // For example, "/org" plus "/svc" gives "/org/svc".
            uriBuilder.Path = uriBuilder.Path + partialServiceUrl;
            return uriBuilder.Uri.ToString();
        }

        /// <summary>
        /// Returns the cloud service URI. Builds the service URI by combining the resolved service URL with partialUrl
        /// </summary>
        /// <param name="serviceName">Service name (e.g. QueueManagement/Queues)</param>
        /// <param name="partialUrl">Partial relative URL for the service(e.g. odata/Data)</param>
        /// <returns>The service URI, or null when it cannot be resolved</returns>
        public async Task<UriBuilder> GetCloudServiceUriAsync(string serviceName, string partialUrl = null)
        {
            // Neither resolver is set until UpdateUrls has run.
            if (_resourceUrlResolver == null && _userOperations == null)
            {
                return null;
            }
            if (!_cloudUrlsDictionary.TryGetValue(serviceName, out var serviceUrl))
            {
                // The delegate is preferred. The IUserOperationsService overload sets both fields,
                // and its delegate wraps the same GetResourceUrl call.
                var resourceUrl = _resourceUrlResolver is not null
                    ? await _resourceUrlResolver(serviceName)
                    : await _userOperations.GetResourceUrl(new(serviceName));
                serviceUrl = resourceUrl;
                _cloudUrlsDictionary[serviceName] = serviceUrl;
            }
            if (serviceUrl == null)
            {
                return null;
            }
            return new UriBuilder(serviceUrl).AppendToPath(partialUrl);
        }
        /// <summary>
        /// Every public instance property is compared with object.Equals, including derived ones
        /// such as HasData, Error and OnlineServicesUrls. The private cache and resolvers are
        /// ignored.
        /// </summary>
        public bool Equals(IOnlineServicesConnectionSettings other)
        {
            if (other is null || other.GetType() != GetType())
            {
                return false;
            }
            var properties = GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            foreach (var property in properties)
            {
                var currentValue = property.GetValue(this);
                var otherValue = property.GetValue(other);
                if (!object.Equals(currentValue, otherValue))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
