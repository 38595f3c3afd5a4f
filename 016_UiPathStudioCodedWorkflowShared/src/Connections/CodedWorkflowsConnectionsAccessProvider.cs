/*
 * Hands a connection client a fixed access token and resource URL, both read once from the
 * connection options in the constructor. Every scope, force flag and cancellation token is
 * ignored, and each result is an already-completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Activities.Api.Base;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Connections
{
    internal class CodedWorkflowsConnectionsAccessProvider : IAccessProvider
    {
        private readonly string _accessToken;
        private readonly string _resourceUrl;

        public CodedWorkflowsConnectionsAccessProvider(GenerateConnectionsOptions connectionsOptions)
        {
            _accessToken = connectionsOptions.AccessToken;
            _resourceUrl = connectionsOptions.ResourceUrl;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Because the token is captured in the constructor, asking with force set still returns
        /// the same value; getting a different token needs a new instance.
        /// </summary>
        public Task<string> GetAccessToken(string scope, bool force = false, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(_accessToken);
        }

        public Task<string> GetAccessToken(string scope, bool force = false)
        {
            return GetAccessToken(scope, force, default(CancellationToken));
        }

        public Task<string> GetResourceUrl(string scope, CancellationToken cancellationToken)
        {
            return Task.FromResult(_resourceUrl);
        }

        public Task<string> GetResourceUrl(string scope)
        {
            return GetResourceUrl(scope, default(CancellationToken));
        }
    }
}
