using UiPath.Studio.App.PackageExplorer;

namespace UiPath.Studio.App.PackageExplorer;

public interface IFeedBase
{
    /// <summary>
    ///     Gets the feed name.
    /// </summary>
    string Name { get; }

    /// <summary>
    ///     Gets the feed source.
    /// </summary>
    string Source { get; }

    /// <summary>
    ///     Gets a value indicating whether the feed is enabled.
    /// </summary>
    bool IsEnabled { get; set; }
}
