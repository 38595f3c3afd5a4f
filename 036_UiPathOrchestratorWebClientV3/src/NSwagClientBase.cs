namespace UiPath.Orchestrator.Web.ClientV3
{
    /// <summary>
    /// Settings handed to every generated client of this part when it is made.
    /// </summary>
    public partial class NSwagClientConfig
    {
    }

    /// <summary>
    /// Base of the generated clients: holds their configuration and the hooks each call runs
    /// (before a request is sent, after a response arrives, and when the JSON settings are made).
    /// </summary>
    public abstract class NSwagClientBase
    {
        protected NSwagClientBase(NSwagClientConfig configuration)
        {
            Configuration = configuration;
        }

        protected NSwagClientConfig Configuration { get; }

        protected virtual void UpdateJsonSerializerSettings(Newtonsoft.Json.JsonSerializerSettings settings)
        {
        }

        protected virtual void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, System.Text.StringBuilder urlBuilder)
        {
        }

        protected virtual void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, string url)
        {
        }

        protected virtual void ProcessResponse(System.Net.Http.HttpClient client, System.Net.Http.HttpResponseMessage response)
        {
        }
    }

    /// <summary>
    /// A file sent as a multipart form part.
    /// </summary>
    public partial class FileParameter
    {
    }

    /// <summary>
    /// A file returned by an operation whose response body is a binary stream.
    /// </summary>
    public partial class FileResponse
    {
    }
}
