/*
 * Answers whether the signed-in organization has Studio entitlements by combining license info, an
 * entitlement cache and POST queries to the entitlements API. CloudEntitlementsService computes a
 * tri-state IsAvailable purely from cached license and entitlement data, creates query sessions
 * through a factory and clears the cache on sign-in. Each session creates its ICloudApiClient
 * lazily and serves cached entitlements when its settings allow. It sends the remaining names in
 * one request and caches the results. Query failures are traced and yield the cached subset
 * instead of an exception.
 */
using System.Diagnostics;
using System.Text;
using System.Text.Json;
using UiPath.Shared;
using UiPath.Studio.Contracts.Entitlements;
using UiPath.Studio.OnlineServices.Helpers;
using UiPath.Studio.OnlineServices.Services.Interfaces;
using Constants = UiPath.Studio.OnlineServices.Helpers.Constants;

namespace UiPath.Studio.OnlineServices.Services;

internal sealed class CloudEntitlementsService : ICloudEntitlementsService
{
    private readonly ICloudEntitlementsCache _cache;
    private readonly ICloudLicenseInfoService _licenseService;
    private readonly CloudEntitlementsQuerySession.Factory _sessionFactory;

    public CloudEntitlementsService(IConnectionSettingsService connectionSettingsService, ICloudEntitlementsCache cache, ICloudLicenseInfoService licenseService, CloudEntitlementsQuerySession.Factory sessionFactory)
    {
        _cache = cache;
        _licenseService = licenseService;
        _sessionFactory = sessionFactory;
        // Ties cache clearing to connection changes for as long as this service lives.
        connectionSettingsService.ConnectionChanged += ConnectionSettingsService_ConnectionChanged;
    }

    public bool? IsAvailable
    {
        get
        {
            // Null while no license info is cached yet.
            var licenseIsAvailable = _licenseService.CachedValue?.HasUnifiedPricing();
            // License not cached gives null, cached without unified pricing gives false, and
            // unified pricing defers to the cached entitlements.
            return licenseIsAvailable == true
                ? HasAnyStudioEntitlements()
                : licenseIsAvailable;
        }
    }

    private bool? HasAnyStudioEntitlements()
    {
        // Null here means no Studio entitlement is cached yet, which is different from knowing
        // none is granted.
        if (!_cache.FindItems(IsStudioEntitlement).Any())
        {
            return null;
        }

        // Example: cached Studio entitlements A with IsSet false and B with IsSet null give false;
        // if any has IsSet true the result is true.
        return _cache.FindItems(t => t.IsSet == true && IsStudioEntitlement(t)).Any();

        static bool IsStudioEntitlement(Entitlement t)
            => t.Name.StartsWith(KnownEntitlements.StudioEntitlementsPrefix);
    }

    public ICloudEntitlementsQuerySession CreateSession(CloudEntitlementsQuerySettings? settings = null)
        => _sessionFactory(settings ?? new CloudEntitlementsQuerySettings(false));

    private void ConnectionSettingsService_ConnectionChanged(object sender, Models.ConnectionStatusEventArgs e)
    {
        // Only sign-in clears, so entitlements from a previous account are not reused; other
        // connection changes leave the cache untouched.
        if (e.IsSignedIn)
        {
            _cache.Clear();
        }
    }
}

internal sealed class CloudEntitlementsCache : CacheService<Entitlement>, ICloudEntitlementsCache;

internal sealed class CloudEntitlementsQuerySession : ICloudEntitlementsQuerySession
{
    private readonly ICloudEntitlementsCache _cache;
    private readonly Lazy<ICloudApiClient> _cloudApiClient;
    private readonly IConnectionSettingsService _connectionSettingsService;
    private readonly ICloudLicenseInfoService _cloudLicenseInfoService;
    private readonly CloudEntitlementsQuerySettings _settings;

    public CloudEntitlementsQuerySession(
        CloudEntitlementsQuerySettings settings,
        ICloudEntitlementsCache cache,
        Func<ICloudApiClient> cloudApiClientFactory,
        IConnectionSettingsService connectionSettingsService,
        ICloudLicenseInfoService cloudLicenseInfoService)
    {
        _settings = settings;
        _cache = cache;
        // Lazy defers client creation to the first network query, so sessions answered from cache
        // or without unified pricing never create one.
        _cloudApiClient = new Lazy<ICloudApiClient>(cloudApiClientFactory);
        _connectionSettingsService = connectionSettingsService;
        _cloudLicenseInfoService = cloudLicenseInfoService;
    }

    public void Dispose()
    {
        // Checking IsValueCreated avoids building a client only to dispose it.
        if (_cloudApiClient.IsValueCreated)
        {
            _cloudApiClient.Value.Dispose();
        }
    }

    public async Task<Entitlement> GetEntitlement(string entitlement, CancellationToken ct = default)
    {
        var entitlementInfo = (await GetEntitlements(new[] { entitlement }, ct))?.FirstOrDefault();

        // When nothing comes back, because the license lacks unified pricing or the server omitted
        // the name, a placeholder with a null second argument is returned instead of null.
        entitlementInfo ??= new Entitlement(entitlement, null);

        return entitlementInfo;
    }

    public async Task<IReadOnlyCollection<Entitlement>> GetEntitlements(string[] entitlements, CancellationToken ct = default)
    {
        // Null license info or no unified pricing returns an empty collection without touching the
        // cache or network.
        if ((await _cloudLicenseInfoService.QueryLicenseInfo(ct))?.HasUnifiedPricing() != true)
        {
            return Array.Empty<Entitlement>();
        }

        var results = new List<Entitlement>(entitlements.Length);
        // The set drops duplicate names from what is sent to the server.
        var entitlementsToQuery = new HashSet<string>(entitlements);

        if (_settings.CanUseCachedValues)
        {
            foreach (var entitlement in entitlements)
            {
                // Cached null entries count as misses and are queried again.
                if (_cache.TryGetValue(entitlement, out var cachedValue) && cachedValue != null)
                {
                    results.Add(cachedValue);
                    entitlementsToQuery.Remove(entitlement);
                }
            }
        }

        // Everything came from cache, so no request is sent.
        if (entitlementsToQuery.Count == 0)
        {
            return results;
        }

        var url = await GetQueryUrl(ct);
        // Without an organization ID no URL can be built, and only cached hits are returned.
        if (url == null)
        {
            return results;
        }

        try
        {
            var entitlementsToAdd = await GetEntitlementContent(url, entitlementsToQuery, ct);

            // Only names the server returned are cached; omitted names will be queried again on
            // the next call.
            AddToCache(entitlementsToAdd);
            results.AddRange(entitlementsToAdd);
            TraceUnavailableEntitlements(url, entitlementsToAdd);

            return results;
        }
        catch (Exception exception)
        {
            // Any exception, including cancellation, is traced and swallowed, and the cached hits
            // gathered above are returned.
            exception.Trace();
        }

        return results;
    }

    private static void TraceUnavailableEntitlements(string url, Entitlement[] queryResult)
    {
        // Entitlements with IsSet false or null are both logged as unavailable.
        foreach (var entitlement in queryResult.Where(r => r.IsSet != true))
        {
            Trace.TraceInformation("Entitlement " + entitlement.Name + " not available.");
        }
    }

    public async Task<bool?> HasEntitlement(string entitlement, CancellationToken ct = default)
        => (await GetEntitlement(entitlement, ct))?.IsSet;

    private void AddToCache(Entitlement[] results)
    {
        foreach (var result in results)
        {
            _cache.Add(result.Name, result);
        }
    }

    private async Task<Entitlement[]> GetEntitlementContent(string url, IEnumerable<string> entitlements, CancellationToken ct)
    {
        // Names are sorted so the same set of names always yields the same request body.
        var body = new EntitlementsQuery
        {
            Operation = EntitlementsQueryOperation.And,
            Names = entitlements.OrderBy(a => a),
        };

        var serializedBody = JsonSerializer.Serialize(body);
        var content = new StringContent(serializedBody, Encoding.UTF8, Helpers.Constants.JsonMediaType);
        var response = await _cloudApiClient.Value.RequestAsync<EntitlementsQueryResponse>(new Uri(url), HttpMethod.Post, content, ct: ct);

        // Each dictionary key becomes an entitlement name with its Entitled value; a null response
        // or dictionary gives an empty array.
        return response?.Entitlements?.Select(pair => new Entitlement(pair.Key, pair.Value?.Entitled) { Content = pair.Value })
            .ToArray() ?? Array.Empty<Entitlement>();
    }

    private async Task<string?> GetQueryUrl(CancellationToken ct = default)
    {
        var connectionSettings = await _connectionSettingsService.GetCurrentSettings(ct);
        if (string.IsNullOrEmpty(connectionSettings.OrganizationId))
        {
            return null;
        }

        // EntitlementsApiUrl is used as a format string, with the organization ID filling its
        // first placeholder before GetAppUrl resolves it.
        var withOrganizationId = string.Format(connectionSettings.OnlineServicesUrls.EntitlementsApiUrl, connectionSettings.OrganizationId);
        return connectionSettings.GetAppUrl(withOrganizationId);
    }

    /// <summary>
    /// Takes only the settings; CreateSession is where it gets called.
    /// </summary>
    public delegate ICloudEntitlementsQuerySession Factory(CloudEntitlementsQuerySettings settings);
}

internal sealed class EntitlementsQueryResponse
{
    public Dictionary<string, EntitlementContent> Entitlements { get; set; } = new();
}
