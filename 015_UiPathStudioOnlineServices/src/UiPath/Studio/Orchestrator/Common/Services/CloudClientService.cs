/*
 * Base for services that call cloud endpoints. Its constructor configures the injected API client
 * to turn every non-success response, apart from 423 Locked, into a CloudHttpException and to send
 * a Studio User-Agent. GetServiceSettingsAsync gives subclasses a service URL and tenant id,
 * refusing first when no user is signed in.
 */
using System.Net;
using Newtonsoft.Json;
using UiPath.Service.Api;
using UiPath.Studio.OnlineServices.Services;
using UiPath.Studio.OnlineServices.Helpers;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services.Interfaces;
using UiPath.Studio.OnlineServices.TypeCache;


namespace UiPath.Studio.Orchestrator.Common.Services
{
	public class CloudClientService
	{
		protected readonly ICloudApiClient _apiClient;
		protected readonly IConnectionSettingsService _connectionSettingsService;
		private readonly IUserOperationsService _userOperationsService;

		public CloudClientService(ICloudApiClient apiClient,
			IConnectionSettingsService connectionSettingsService,
			IUserOperationsService userOperationsService)
		{
			_apiClient = apiClient;
			_connectionSettingsService = connectionSettingsService;
			_userOperationsService = userOperationsService;
			_apiClient.SetStatusCodeHandler(StatusCodeHandlerAsync);
			_apiClient.AddDefaultRequestHeader("User-Agent",
				UiPathHttpHeaders.GetUserAgentValue(TelemetryHelpers.StudioApplicationName));
		}


		protected async Task<(UriBuilder serviceBaseUrl, string tenantId)> GetServiceSettingsAsync(string serviceName, string partialUrl = null)
		{
			// Runs before settings are read, so a signed-out user gets an Unauthorized
			// CloudHttpException rather than a settings error.
			CheckHasLoggedInUser();

			var settings = await _connectionSettingsService.GetCurrentSettings();

			var serviceUrl = await settings.GetCloudServiceUriAsync(serviceName, partialUrl);
			var tenantId = settings.TenantId;

			// A service missing from the current settings is reported as 503 ServiceUnavailable; a
			// missing tenant is an InvalidOperationException instead.
			if (serviceUrl == null)
				throw new CloudHttpException(HttpStatusCode.ServiceUnavailable, UiPath.Studio.OnlineServices.LocalizationResources.strings.Cloud_ServiceUnavailable);

			if (tenantId == null)
				throw new InvalidOperationException("Invalid tenant");

			return (serviceUrl, tenantId);
		}

		protected void CheckHasLoggedInUser()
		{
			if (_userOperationsService.HasLoggedInUser())
				return;

			throw new CloudHttpException(HttpStatusCode.Unauthorized, UiPath.Studio.OnlineServices.LocalizationResources.strings.Cloud_NotSignedInErrorMessage);
		}

		private static async Task<HttpResponseMessage> StatusCodeHandlerAsync(HttpResponseMessage response)
		{
			if (IsSuccessResponse(response))
				return response;

			// The status code is kept, and the reason falls back to a fixed text when the server
			// sends no reason phrase.
			var reason = response.ReasonPhrase ?? "Unknown reason";
			throw new CloudHttpException(response.StatusCode, reason);
		}

		internal static bool IsSuccessResponse(HttpResponseMessage response)
		{
			// 423 Locked counts as success here, so such responses reach the caller instead of
			// throwing.
			return response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.Locked;
		}

	}
}
