namespace UiPath.Studio.App.Desktop.ProjectItems.Interfaces;

/// <summary>
/// Marks a project tree node whose subtree is walked breadth first.
/// </summary>
public interface IBreadthFirstSubtreeRoot
{
}
