/*
 * Collects organization and server details for a connection into a CloudInfo. It first asks the
 * portal service for the user's organization, then fetches the web-features settings. From that
 * response it reads the API version from a header and looks up flags and IDs in parallel key and
 * value lists. Each stage traces and swallows its own exceptions, so a failure leaves the affected
 * CloudInfo properties at their defaults instead of failing the call.
 */
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services.Interfaces;

namespace UiPath.Studio.OnlineServices.Services
{
    public class CloudInfoService : ICloudInfoService
    {
        /// <summary>
        /// Keys looked up in the web-features key list.
        /// </summary>
        private const string CloudKey = "CloudRPA.Instance.Enabled";
        private const string ServiceFabricKey = "ServiceFabric.Enabled";
        private const string TenantGuidKey = "TenantKey";
        private const string InstallationIdKey = "InstallationId";
        private const string TelemetryClusterIdKey = "Telemetry.ClusterId";

        private readonly ICloudApiClient _cloudApiClient;

        public CloudInfoService(ICloudApiClient restApi)
        {
            _cloudApiClient = restApi;
        }

        public async Task<CloudInfo> GetCloudInfoAsync(IOnlineServicesConnectionSettings settings)
        {
            var cloudInfo = new CloudInfo();

            // Organization info
            var accountUser = await GetAccountUserAsync(settings);
            // A failed or empty organization lookup leaves both names null while the features are
            // still fetched.
            cloudInfo.OrganizationName = accountUser?.CompanyName;
            cloudInfo.OrganizationLogicalName = accountUser?.AccountLogicalName;

            // Other info
            try
            {
                // Web features and Api version
                using var response = await GetWebFeatures(settings);
                // The version comes from headers, so it is read before the body.
                cloudInfo.ApiVersion = GetVersion(response);
                var featuresSerialized = await response.Content.ReadAsStringAsync();
                // If this yields null, CheckFeature and GetFeature catch the resulting exception
                // and return null, so IsCloud ends up false.
                var features = JsonConvert.DeserializeObject<WebFeatures>(featuresSerialized);

                // Web features processing
                cloudInfo.IsCloud = CheckFeature(features, CloudKey).GetValueOrDefault();
                // GetValueOrDefault turns a missing or unparseable flag into false.
                cloudInfo.IsServiceFabric = CheckFeature(features, ServiceFabricKey).GetValueOrDefault();
                // Missing keys leave these IDs null.
                cloudInfo.TenantId = GetFeature(features, TenantGuidKey);
                cloudInfo.InstallationId = GetFeature(features, InstallationIdKey);
                cloudInfo.TelemetryClusterId = GetFeature(features, TelemetryClusterIdKey);
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return cloudInfo;
        }

        private async Task<AccountUserDto> GetAccountUserAsync(IOnlineServicesConnectionSettings settings)
        {
            var cloudPortalServiceUri = await settings.GetCloudServiceUriAsync("portal");
            cloudPortalServiceUri?.AppendToPath("api/organization/UserOrganizationInfo");

            try
            {
                // Sends a GET carrying an empty JSON body and deserializes the reply as
                // OrganizationInfoDto; status failures throw and are traced below.
                var settingResponseString = await _cloudApiClient.RequestAsync<OrganizationInfoDto>(cloudPortalServiceUri.Uri, HttpMethod.Get, new StringContent(string.Empty, Encoding.UTF8, "application/json"));

                return settingResponseString?.AccountUserDto;
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return null;
        }

        private async Task<HttpResponseMessage> GetWebFeatures(IOnlineServicesConnectionSettings settings)
        {
            string uri = settings.GetResourceUrl(settings.OnlineServicesUrls.SettingsUrl);
            // GetAsync returns a response that has already passed the status check; the caller
            // disposes it with using.
            return await _cloudApiClient.GetAsync(uri);
        }

        private static Version? GetVersion(HttpResponseMessage response)
        {
            // Header names are matched case-insensitively; when absent, FirstOrDefault yields a
            // default pair whose Value is null.
            var header = response.Headers.FirstOrDefault(o => string.Equals(o.Key, "api-supported-versions", StringComparison.InvariantCultureIgnoreCase));
            // Only the first header value is parsed, and Version.TryParse needs at least major and
            // minor: "12.0" gives 12.0, while "12" or a missing header gives null.
            Version.TryParse(header.Value?.FirstOrDefault()?.ToString(), out var version);

            return version;
        }

        private static bool? CheckFeature(WebFeatures features, string featureFlag)
        {
            try
            {
                // Keys and Values are parallel lists, so the first matching key's index selects
                // the value.
                var index = features.Keys.IndexOf(featureFlag);
                if (index >= 0)
                {
                    // bool.Parse accepts "true" or "false" in any case; other text throws, is
                    // traced, and yields null.
                    return bool.Parse(features.Values[index]);
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return null;
        }

        private static string GetFeature(WebFeatures features, string featureFlag)
        {
            try
            {
                var index = features.Keys.IndexOf(featureFlag);
                if (index >= 0)
                {
                    return features.Values[index];
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return null;
        }
    }
}
