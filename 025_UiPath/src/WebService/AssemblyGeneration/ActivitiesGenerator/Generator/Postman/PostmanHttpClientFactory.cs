namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    using System.Net.Http;
    using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Generator.Interfaces;

    public class PostmanHttpClientFactory : IPostmanHttpClientFactory
    {
        private static readonly string _mainApiUrl = "https://api.getpostman.com";
        private static readonly string _workspacesUrl = _mainApiUrl + "/workspaces";
        private static readonly string _collectionsUrl = _mainApiUrl + "/collections";
        private static readonly string _environmentsUrl = _mainApiUrl + "/environments";

        private static readonly string _headerApiKeyId = "X-Api-Key";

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
