using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.PackageExplorer;

public interface IFeed : IFeedBase, IFeedCore
{
    /// <summary>
    ///     Gets a value indicating whether the feed is temporary (not persisted).
    /// </summary>
    bool IsTemporary { get; }

    bool IsMachineWide { get; }

    bool IsGoverned { get; }

    bool IsEditable { get; }

    bool IsUserDefined { get; }

    /// <summary>
    ///     Credentials for this feed.
    /// </summary>
    ICredential Credential { get; }
}
