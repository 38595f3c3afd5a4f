/*
 * Studio-agent versions of the token and resource URL requests, which add the master job id to the
 * same scope fields.
 */
namespace UiPath.Service.Api
{
    public sealed class GetAccessTokenStudioArgs : StudioAgentMessage
    {
        public string Scope { get; set; } = "Orchestrator";
        public bool Refresh { get; set; }
    }

    public sealed class GetResourceUrlStudioArgs : StudioAgentMessage
    {
        public string Scope { get; }
        public GetResourceUrlStudioArgs(string scope) => Scope = scope;
    }
}
