/*
 * Builds the HttpClient instances and endpoint URLs that the Postman loader uses. Every URL
 * derives from one base address read from an environment variable with a fixed fallback, and each
 * client sends the API key as a default X-Api-Key header.
 */
namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    using System.Net.Http;
    using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Generator.Interfaces;

    public class PostmanHttpClientFactory : IPostmanHttpClientFactory
    {
        // UIPATH_POSTMAN_API_URL points the client at another address (the tests: a stand-in on 127.0.0.1).
        private static string _mainApiUrl => Environment.GetEnvironmentVariable("UIPATH_POSTMAN_API_URL") ?? "https://api.getpostman.com";
        /// <summary>
        /// These are properties, so the environment variable is read on every call and a change
        /// takes effect without a restart.
        /// </summary>
        private static string _workspacesUrl => _mainApiUrl + "/workspaces";
        private static string _collectionsUrl => _mainApiUrl + "/collections";
        private static string _environmentsUrl => _mainApiUrl + "/environments";

        private static readonly string _headerApiKeyId = "X-Api-Key";

        /// <summary>
        /// Returns a new client on each call, which the caller owns and disposes, as the loader
        /// does with using. Because the method is virtual, a subclass can supply a different
        /// client.
        /// </summary>
        public virtual HttpClient CreateHttpClient(string apiKey)
        {
            return new HttpClient
            {
                DefaultRequestHeaders =
                {
                    { _headerApiKeyId, apiKey }
                }
            };
        }

        public string GetAllWorkspacesUrl()
        {
            return _workspacesUrl;
        }

        public string GetWorkspaceUrl(string workspaceId)
        {
            // The id is appended as a path segment without escaping.
            return _workspacesUrl + $"/{workspaceId}";
        }

        public string GetCollectionUrl(string collectionUId)
        {
            return _collectionsUrl + $"/{collectionUId}";
        }

        public string GetEnvironmentUrl(string environmentUId)
        {
            return _environmentsUrl + $"/{environmentUId}";
        }
    }
}
