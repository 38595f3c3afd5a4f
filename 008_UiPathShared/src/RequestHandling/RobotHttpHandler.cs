using System.Net.Http;

namespace UiPath.Shared.RequestHandling
{
    /// <summary>
    /// The innermost handler of the http calls that carry a robot or orchestrator token
    /// (BearerTokenHandler, AccessTokenHandler): sends the request over the network.
    /// </summary>
    public class RobotHttpHandler : HttpClientHandler
    {
    }
}
