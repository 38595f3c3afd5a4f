namespace UiPath.Studio.App.PackageExplorer;

/// <summary>
/// The part of a package feed that package searches are given.
/// </summary>
public interface IFeedCore
{
}
