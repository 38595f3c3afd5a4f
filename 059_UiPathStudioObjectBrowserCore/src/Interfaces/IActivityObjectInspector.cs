namespace UiPath.Studio.ObjectBrowser.Core.Interfaces;

/// <summary>
/// Looks into activities for the objects of the object repository they use. Coded workflows register
/// it and hand it to the object browser (<c>ObjectBrowseService</c>); reading the repository to generate
/// its code asks nothing of it.
/// </summary>
public interface IActivityObjectInspector
{
}
