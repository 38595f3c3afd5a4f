/*
 * Shared groundwork for clients of the type-cache service, which lists activity packages, searches
 * activities and triggers, and fetches activities by package or by type id. A subclass first calls
 * ResolveTypeCacheSettings to get the base URL and tenant, builds a query with one of the
 * Build*Url helpers, and sends it through RequestAsync, which attaches the tenant headers. Every
 * URL builder appends the same target-platform arguments, and AdjustActivitiesSvgIconsUrls turns
 * relative icon paths in returned activities into full URLs.
 */
using System.Text;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services;

namespace UiPath.Studio.OnlineServices.TypeCache
{
	public class TypeCacheClientBase
	{
		private const string TypeCacheApiRelativeUrl = "api/Studio";
		private const string TypeCacheRelativeUrl = "typecache";

		// backup relative url to use only if typecache is not available
		private const string ElementsRelativeUrl = "v3/element/typecache";

		protected ICloudApiClient ApiClient { get; }

		protected TypeCacheClientBase(ICloudApiClient apiClient)
		{
			ApiClient = apiClient;
		}

		/// <summary>
		/// Prefers the studio service's typecache path and falls back to the elements path; when
		/// neither resolves, the returned URL is null alongside the tenant, so callers must check
		/// it. partialUrl is appended only to a URL that was found.
		/// </summary>
		protected static async Task<(UriBuilder typeCacheBaseUrl, string tenantId)> ResolveTypeCacheSettings(IOnlineServicesConnectionSettings settings, string partialUrl = null)
		{
			var typeCacheBaseUrl = await settings.GetCloudServiceUriAsync("studio", TypeCacheRelativeUrl);
			if (typeCacheBaseUrl == null)
			{
				typeCacheBaseUrl = await settings.GetCloudServiceUriAsync("elements", ElementsRelativeUrl);
			}
			typeCacheBaseUrl?.AppendToPath(partialUrl);

			return (typeCacheBaseUrl, settings.TenantId);
		}

		protected static Dictionary<string, string> BuildHeaders(string tenantId)
		{
			return new Dictionary<string, string>
			{
				{ "X-UIPATH-TenantId", tenantId },
				{ "x-uipath-preview-project", "true" }
			};
		}

		protected static string BuildSearchUrl(TargetFramework targetFramework, CloudSearchOptions searchOptions, string baseUrl)
		{
			var keywordArg = string.Empty;
			// A blank query or ".*" leaves out the keyword filter entirely; otherwise the text is
			// escaped, so "send mail" becomes "keyword=send%20mail&".
			if (!string.IsNullOrWhiteSpace(searchOptions.SearchedText) && searchOptions.SearchedText != ".*")
				keywordArg = $"keyword={Uri.EscapeDataString(searchOptions.SearchedText)}&";

			var urlPrefix =
				$"{baseUrl}/{TypeCacheApiRelativeUrl}/Activities/Search/?{keywordArg}" +
				$"triggerTypes=Integrated&triggerTypes=System&useLucene=true&includeVirtualPackages=true&useSvgUrl=true" +
				$"{BuildTargetPlatformArgs(targetFramework)}";

			var url = urlPrefix;
			// Paging: Limit 100 with Skip 0 adds "&skip=0&limit=100"; Limit 0 or negative with
			// Skip 500 adds only "&skip=500"; both zero adds nothing. CloudSearchOptions defaults
			// Limit to 250.
			if (searchOptions.Limit > 0)
				url += $"&skip={searchOptions.Skip}&limit={searchOptions.Limit}";
			else if (searchOptions.Skip > 0)
				url += $"&skip={searchOptions.Skip}";

			if (!string.IsNullOrWhiteSpace(searchOptions.TagsSearchedText))
				url += $"&Tags={Uri.EscapeDataString(searchOptions.TagsSearchedText)}";

			return url;
		}

		protected static string BuildPackageActivitiesUrl(int packageId, TargetFramework targetFramework, string baseUrl)
		{
			var urlPrefix =
				$"{baseUrl}/{TypeCacheApiRelativeUrl}/Activities/Package/{packageId}?" +
				$"useSvgUrl=true" +
				$"&includeVirtualPackages=true" +
				$"&triggerTypes=Integrated" +
				$"&triggerTypes=System" +
				$"{BuildTargetPlatformArgs(targetFramework)}";

			return urlPrefix;
		}

		protected static string BuildPackagesUrl(TargetFramework targetFramework, string baseUrl)
		{
			var urlPrefix =
				$"{baseUrl}/{TypeCacheApiRelativeUrl}/Packages?" +
				$"withActivities=true&withTriggers=true&useSvgUrl=true&useLatestPackages=true&includeVirtualPackages=true" +
				$"{BuildTargetPlatformArgs(targetFramework)}";
			return urlPrefix;
		}

		private static string BuildTargetPlatformArgs(TargetFramework targetFramework)
		{
            string platform;

            // The requested platform is listed first and the other second; the platform version is
            // fixed at net8 for every request.
            if (targetFramework == TargetFramework.Windows)
                platform = $"{TargetPlatformDto.Windows},{TargetPlatformDto.CrossPlatform}";
            else
                platform = $"{TargetPlatformDto.CrossPlatform},{TargetPlatformDto.Windows}";

            return $"&targetPlatforms={platform}&targetPlatformVersion={TargetPlatformVersionDto.net8}";
        }

		protected static void AdjustActivitiesSvgIconsUrls(IEnumerable<ActivityDto> activities, string iconsBaseUrl)
		{
			// Mutates each activity in place: a path "a.svg" with base "B" becomes "B/a.svg", and
			// an empty or null path becomes null rather than a bare base URL.
			activities.ForEach(a => a.SvgIconUrl = string.IsNullOrEmpty(a.SvgIconUrl) ? null : iconsBaseUrl + "/" + a.SvgIconUrl);
		}

		protected async Task<T> RequestAsync<T>(Uri uri, string tenantId, CancellationToken ct) where T : class
		{
			var response = await ApiClient
                .RequestAsync<T>(uri,
                    HttpMethod.Get,
                    default,
                    default,
                    BuildHeaders(tenantId),
                    ct);
			return response;
		}

		protected async Task<PackageActivitiesDto> RequestBulkActivitiesAsync(string typeCacheBaseUrl, IEnumerable<string> typeIds, string tenantId, CancellationToken ct)
		{
			// POSTs the type ids as a JSON array and reads the reply as activities and triggers in
			// one PackageActivitiesDto, sending the same tenant headers as the GET requests.
			var requestUrl = new Uri(typeCacheBaseUrl + "/api/Studio/GetBulkActivities");
			var content = new StringContent(JsonConvert.SerializeObject(typeIds), Encoding.UTF8,
				"application/json");
			var response = await ApiClient.RequestAsync<PackageActivitiesDto>(requestUrl,
                HttpMethod.Post,
                content,
                default,
                BuildHeaders(tenantId), ct);
			return response;
		}

		protected async Task<HttpResponseMessage> GetAsync(string url, CancellationToken ct)
		{
			// Returns the raw response and sends no tenant headers, unlike RequestAsync.
			return await ApiClient.GetAsync(url, ct);
		}
	}
}
