/*
 * Fetches feature flag values for the organization from a remote service and keeps them in a cache
 * that readers query by key. Update, and every connection-settings change, fires a job on the
 * scheduler; its handler runs on the thread pool, reads current settings, builds a URL carrying a
 * Base64 JSON context, issues a GET and replaces the cache contents with the returned list. A
 * finished refresh raises OnAvailableValuesChanged, and WaitActiveUpdate lets callers await the
 * job in flight.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using UiPath.RestAPI;
using UiPath.Shared;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.OnlineServices.Services.Proteus;

internal sealed class CloudProteusFlagsService : ICloudProteusFlagsService
{
    private const string AppName = "studio";
    private readonly IApplicationVersionInfo _appInfo;
    private readonly ICacheService<ProteusFlagValue> _cache;
    private readonly JsonSerializerOptions _jsonSettings;
    private readonly IConnectionSettingsService _connectionSettingsService;
    private readonly IRestApi _restApi;
    private readonly MostRecentJobScheduler<object> _updateJobScheduler;

    public CloudProteusFlagsService(
        IRestApi restApi,
        IConnectionSettingsService connectionSettingsService,
        IApplicationVersionInfo appInfo,
        ICacheService<ProteusFlagValue> cache)
    {
        _restApi = restApi;
        _connectionSettingsService = connectionSettingsService;
        _appInfo = appInfo;
        _cache = cache;
        // Case-insensitive names let camel-case JSON bind to Key, Kind and Value; the converter
        // gives the object-typed Value plain CLR values instead of JsonElement.
        _jsonSettings = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        _jsonSettings.Converters.Add(new ObjectJsonConverter());
        _updateJobScheduler = new MostRecentJobScheduler<object>(HandleUpdateRequest);

        // Any connection change triggers a refetch through Update.
        _connectionSettingsService.ConnectionChanged += OnConnectionSettingsChanged;
    }

    public event EventHandler OnAvailableValuesChanged;

    public IReadOnlyCollection<ProteusFlagValue> GetAllFlags() => _cache.GetAllItems();
    public ProteusFlagValue GetValue(string key)
    {
        _cache.TryGetValue(key, out var val);
        return val;
    }

    public void Update() => _updateJobScheduler.FireJob(new());

    public async Task WaitActiveUpdate(CancellationToken ct)
    {
        await _updateJobScheduler.WaitCurrentJob(ct);
    }

    /// <summary>
    /// Builds service url by using appSettings.json UpdaterUrl. Only scheme, hostname and port will be used if UpdaterUrl contains an agent url.
    /// Studio cannot connect to agent services behind ECO.
    /// </summary>
    /// <param name="settings">Connection settings</param>
    private string BuildUrl(IOnlineServicesConnectionSettings settings)
    {
        var u = new Uri(settings.ServerUrl);

        var uriBuilder = new UriBuilder(u.Scheme, u.Host, u.Port);

        var contextParam = ComputeProteusContextParameter(settings, uriBuilder.Uri.ToString());

        // The configured template receives organization id, app name and the encoded context as
        // format arguments 0, 1 and 2.
        var url = string.Format(settings.OnlineServicesUrls.ProteusFlagsUrl, settings.OrganizationId, AppName, contextParam);
        // The formatted URL must contain '?': text before it becomes the path and text after the
        // first one the query; without one, parts[1] throws and the catch turns the refresh into
        // false.
        var parts = url.Split('?');
        uriBuilder.Path = parts[0];
        uriBuilder.Query = parts[1];

        return uriBuilder.Uri.ToString();
    }

    private string ComputeProteusContextParameter(IOnlineServicesConnectionSettings settings, string serviceBaseUrl)
    {
        try
        {
            var customOptions = new RequestSegmentationOptions
            {
                OrganizationId = settings.OrganizationId,
                TenantId = settings.TenantId,
                UserId = settings.CloudUserId,
                IsAnonymous = false,
                CustomOptions = null
            };

            var ctx = new
            {
                Options = customOptions,
                AppName,
                AppVersion = _appInfo.CurrentVersion,
                ServiceBaseUrl = serviceBaseUrl,
            };

            // Default options keep Pascal-case names (Options, AppName, AppVersion,
            // ServiceBaseUrl); the UTF-8 bytes of that JSON are then Base64-encoded.
            var json = JsonSerializer.Serialize(ctx);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }
        catch (Exception)
        {
            // A serialization failure yields an empty context rather than aborting the refresh.
            return string.Empty;
        }
    }

    /// <summary>
    /// The job object carries nothing and is ignored; Task.Run moves the whole fetch onto the
    /// thread pool.
    /// </summary>
    private Task<bool> HandleUpdateRequest(object job, CancellationToken token) => Task.Run(async () => await HandleUpdateRequestExecute(token));
    private async Task<bool> HandleUpdateRequestExecute(CancellationToken ct)
    {
        try
        {
            var settings = await _connectionSettingsService.GetCurrentSettings(ct);
            // With no server configured there is nothing to query and the cache keeps its previous
            // flags.
            if (string.IsNullOrWhiteSpace(settings.ServerUrl))
            {
                return false;
            }

            var requestPath = BuildUrl(settings);

            var restResponse = await _restApi.ExecuteGetRequestAsync(settings, requestPath, ct: ct);
            // A null or unsuccessful response fails the refresh and leaves the cached flags
            // untouched.
            if (restResponse is not { IsSuccessful: true })
            {
                Trace.TraceWarning($"Query feature service failed {restResponse?.ResponseStatus}, {restResponse?.Content}");
                return false;
            }

            var responseJson = restResponse.Content;
            // Expects a JSON array; a literal null yields null here, while malformed JSON throws
            // into the general catch.
            var flags = JsonSerializer.Deserialize<IEnumerable<ProteusFlagValue>>(responseJson, _jsonSettings);
            if (flags == null)
            {
                Trace.TraceWarning("Failed to deserialize feature service response: " + responseJson);
                return false;
            }

            // Clear then add replaces the whole set, so flags dropped by the server disappear
            // locally; a null key is stored under the empty string.
            _cache.Clear();
            flags.ForEach(f => this._cache.Add(f.Key ?? string.Empty, f));

            Trace.TraceInformation("CloudProteusFlagsService update complete");
            // Raised on the thread-pool thread, only after the cache holds the new set.
            OnAvailableValuesChanged?.Invoke(this, EventArgs.Empty);

            return true;
        }
        catch (OperationCanceledException) { }
        catch (Exception ex)
        {
            // Cancellation is swallowed above; every other failure is traced, and both paths
            // return false.
            ex.Trace();
        }
        return false;
    }

    private void OnConnectionSettingsChanged(object sender, ConnectionStatusEventArgs e)
    {
        Update();
    }

    /// <summary>
    /// Maps JSON scalars to string, double, bool or null; a true token becomes a boxed bool that
    /// IsBoolean recognizes.
    /// </summary>
    private class ObjectJsonConverter : JsonConverter<object>
    {
        public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.String:
                    return reader.GetString();
                case JsonTokenType.Number:
                    // Every number becomes double, so 3 in JSON reads as 3.0.
                    return reader.GetDouble();
                case JsonTokenType.True:
                    return true;
                case JsonTokenType.False:
                    return false;
                case JsonTokenType.Null:
                    return null;
                default:
                    // Objects and arrays come back as a JsonElement; Clone detaches it from the
                    // temporary document.
                    var doc = JsonDocument.ParseValue(ref reader);
                    return doc.RootElement.Clone();
            }
        }

        [ExcludeFromCodeCoverage]
        public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
        {
            throw new NotImplementedException();
        }
    }
}
