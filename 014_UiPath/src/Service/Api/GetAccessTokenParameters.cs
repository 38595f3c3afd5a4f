/*
 * Requests for an access token or resource URL for a scope; token requests use the Orchestrator
 * scope unless Scope is changed.
 */
namespace UiPath.Service.Api
{
    public sealed class GetAccessTokenArgs : ClientProcessMessage
    {
        public string Scope { get; set; } = "Orchestrator";
        public bool Refresh { get; set; }
    }

    public sealed class GetResourceUrlArgs : ClientProcessMessage
    {
        public string Scope { get; }

        public GetResourceUrlArgs(string scope) => Scope = scope;
    }
}
