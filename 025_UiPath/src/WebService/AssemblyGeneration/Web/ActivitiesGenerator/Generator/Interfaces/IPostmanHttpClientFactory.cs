/*
 * Creates HttpClient instances from a Postman API key and supplies URLs for listing all workspaces
 * or for fetching one workspace, collection or environment by its identifier.
 */
using System.Net.Http;

namespace UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Generator.Interfaces
{
    public interface IPostmanHttpClientFactory
    {
        HttpClient CreateHttpClient(string apiKey);
        string GetWorkspaceUrl(string workspaceId);
        string GetAllWorkspacesUrl();
        string GetCollectionUrl(string collectionUId);
        string GetEnvironmentUrl(string environmentUId);
    }
}
