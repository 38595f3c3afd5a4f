/*
 * Acts as a bearer token handler factory that also lists feeds as tuples of id, label and
 * authentication type.
 */
using System.Collections.Generic;
using UiPath.Service.Api.Windows;

namespace UiPath.Studio.Contracts
{
    public interface IOrchestratorFeedService : IBearerTokenHandlerFactory
    {
        IEnumerable<(string id, string label, OrchestratorFeedAuthenticationType authType)> GetFeeds();
    }
}
