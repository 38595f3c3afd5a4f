/*
 * Fetches the current user's cloud license and, when it can, the organization's active license,
 * then caches the combined result until the connection moves to a different cloud user.
 * QueryLicenseInfo runs under a one-slot semaphore. It builds both query URLs from the current
 * connection settings, sends GET requests through a newly created API client and deserializes the
 * JSON replies. Organization templates then mark each user license as Studio or not.
 * HandleConnectionChanged, subscribed in the constructor, clears the cache and the remembered user
 * id, so the next query fetches again.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.App.Dispose;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services.Interfaces;
using JsonOptions = System.Text.Json.JsonSerializerOptions;

namespace UiPath.Studio.OnlineServices.Services;

internal sealed class CloudLicenseInfoService : ICloudLicenseInfoService
{
    internal const string LicenseTokenField = "license_token";
    internal const string LicenseUsageKey = "lu";
    internal const string UserBasedLicenseKey = "ubl";

    private readonly Func<ICloudApiClient> _cloudApiClientFactory;
    private readonly IConnectionSettingsService _connectionSettingsService;
    /// <summary>
    /// Admits one caller at a time, so concurrent first queries do not each fetch; callers that
    /// wait find the cache already filled.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    private CloudLicenseInfo _cachedInfo;
    /// <summary>
    /// The cloud user the cached result belongs to; compared against new settings on each
    /// connection change.
    /// </summary>
    private string _cloudUserId;

    public CloudLicenseInfoService(IConnectionSettingsService connectionSettingsService, Func<ICloudApiClient> cloudApiClientFactory)
    {
        _connectionSettingsService = connectionSettingsService;
        _cloudApiClientFactory = cloudApiClientFactory;
        _connectionSettingsService.ConnectionChanged += HandleConnectionChanged;
    }

    /// <summary>
    /// Reads the cache without locking or querying; null before the first successful query and
    /// after invalidation.
    /// </summary>
    public CloudLicenseInfo CachedValue => _cachedInfo;

    public async Task<CloudLicenseInfo> QueryLicenseInfo(CancellationToken ct = default)
    {
        await _semaphore.WaitAsync(ct);
        // Disposing this at scope exit releases the semaphore on every return path, exceptions
        // included.
        using var releaseLock = new DisposableAction(() => _semaphore.Release());

        if (_cachedInfo is not null)
        {
            return _cachedInfo;
        }

        // The settings lookup ignores ct; null settings mean there is no connection, so nothing is
        // fetched or cached.
        var settings = await _connectionSettingsService.GetCurrentSettings(default);
        if (settings is null)
        {
            return null;
        }

        var userLicenseQueryUrl = await GetUserLicenseQueryUrl(settings);
        if (userLicenseQueryUrl is null)
        {
            return null;
        }

        try
        {
            using var cloudApiClient = _cloudApiClientFactory();
            // Set before the requests, so a connection change that arrives mid-fetch is compared
            // against this user.
            _cloudUserId = settings.CloudUserId;
            var userLicense = await GetUserLicense(userLicenseQueryUrl, cloudApiClient, ct);
            // A null user license leaves _cachedInfo null, so null is returned and the next call
            // tries again.
            if (userLicense is not null)
            {
                // The organization license is optional: its failures are logged and give null
                // rather than aborting the query.
                var orgLicense = await TryGetOrgLicense(settings, cloudApiClient, ct);
                EnrichLicenseEntriesWithProductInfo(userLicense, orgLicense);
                _cachedInfo = new CloudLicenseInfo
                {
                    UserLicense = userLicense,
                    OrgLicense = orgLicense
                };
            }

            return _cachedInfo;
        }
        catch (Exception exception)
        {
            // Any failure here, including bad JSON or duplicate template product codes during
            // enrichment, is logged and returns null with nothing cached.
            Log(exception.Message);
            return null;
        }
    }

    private async Task<UserLicenseCollection> GetUserLicense(string userLicenseUrl, ICloudApiClient cloudApiClient, CancellationToken ct)
    {
        return ParseLicenseContent<UserLicenseCollection>(await ExecuteQuery(userLicenseUrl, cloudApiClient, ct));
    }

    private async Task<OrgLicense> TryGetOrgLicense(IOnlineServicesConnectionSettings settings, ICloudApiClient cloudApiClient, CancellationToken ct)
    {
        try
        {
            var orgLicenseQueryUrl = await GetOrgLicenseQueryUrl(settings);
            if (orgLicenseQueryUrl is not null)
            {
                var rawOrgLicense = await ExecuteQuery(orgLicenseQueryUrl, cloudApiClient, ct);
                // A JSON null body deserializes to null and becomes an empty array before
                // GetActiveLicense chooses from it.
                return (ParseLicenseContent<OrgLicense[]>(rawOrgLicense) ?? Array.Empty<OrgLicense>()).GetActiveLicense();
            }
        }
        catch (Exception exception)
        {
            Log(exception.Message);
        }

        return null;
    }

    private static void EnrichLicenseEntriesWithProductInfo(UserLicenseCollection userLicense, OrgLicense orgLicense)
    {
        // Without templates, every entry keeps its existing IsStudioLicense value.
        if (orgLicense?.Templates is not { Length: > 0 })
        {
            Log("No product templates available, all licenses will default to Studio license");
            return;
        }

        // Maps each template's product code to whether any of its products has a code starting
        // with "STD". For example, a template with products STD1 and X2 maps to true, and one with
        // only X2 maps to false. Duplicate product codes make ToDictionary throw.
        var productCodeToIsStudio = orgLicense.Templates
            .Where(t => t.ProductCode != null)
            .ToDictionary(
                t => t.ProductCode,
                t => t.Products?.Any(p => p.Code?.StartsWith(StudioProductCodePrefix) == true) == true);

        foreach (var license in userLicense.Licenses)
        {
            // Entries without a code, or with a code missing from the map, keep their current
            // IsStudioLicense.
            if (license.Code == null)
                continue;

            if (productCodeToIsStudio.TryGetValue(license.Code, out var isStudioLicense))
            {
                license.IsStudioLicense = isStudioLicense;
            }
            else
            {
                Log($"License code '{license.Code}' not found in templates, defaulting to Studio license");
            }
        }
    }

    private static void Log(string message)
    {
        System.Diagnostics.Trace.TraceError($"Cloud license: {message}");
    }

    private static T ParseLicenseContent<T>(string licenseContent)
    {
        return JsonSerializer.Deserialize<T>(licenseContent, new JsonOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull });
    }

    private async Task<string> ExecuteQuery(string url, ICloudApiClient cloudApiClient, CancellationToken ct)
    {
        // Sends a GET with an empty JSON body and returns the response text; new Uri throws on a
        // malformed URL.
        return await cloudApiClient.RequestAsync(new Uri(url), HttpMethod.Get, new StringContent(string.Empty, Encoding.UTF8, "application/json"),
            ct: ct);
    }

    private const string StudioProductCodePrefix = "STD";

    private static async Task<string> GetUserLicenseQueryUrl(IOnlineServicesConnectionSettings settings)
    {
        // With no organization there is no endpoint; the caller treats null as nothing to query.
        if (string.IsNullOrEmpty(settings.OrganizationId))
            return null;

        // The configured URL is a format template that takes the organization id as argument 0;
        // the result goes to GetAppUrl.
        var realativeUserLicenseUrl = string.Format(
            settings.OnlineServicesUrls.UserLicenseInfoApiUrl,
            settings.OrganizationId);
        return settings.GetAppUrl(realativeUserLicenseUrl);
    }

    private static async Task<string> GetOrgLicenseQueryUrl(IOnlineServicesConnectionSettings settings)
    {
        if (string.IsNullOrEmpty(settings.OrganizationId))
            return null;
        var orgLicenseUrl = string.Format(
            settings.OnlineServicesUrls.OrgLicenseInfoApiUrl,
            settings.OrganizationId);
        return settings.GetAppUrl(orgLicenseUrl);
    }

    private void HandleConnectionChanged(object sender, ConnectionStatusEventArgs e)
    {
        // Reconnecting as the same recorded user keeps the cache. Any other user, null settings,
        // or no recorded user clears it.
        if (!string.IsNullOrEmpty(_cloudUserId) &&
            e.Settings?.CloudUserId == _cloudUserId)
        {
            return;
        }

        _cachedInfo = null;
        _cloudUserId = null;
    }
}
