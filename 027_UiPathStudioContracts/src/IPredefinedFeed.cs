/*
 * A named package feed source with an authentication type and a settable credential, comparable
 * for equality with other feeds.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public interface IPredefinedFeed : IEquatable<IPredefinedFeed>
    {
        string Name { get; }

        string Source { get; }

        FeedAuthenticationType AuthenticationType { get; }

        ICredential Credential { get; set; }
    }
}
