namespace UiPath.Studio.ObjectBrowser.Workflow.Services;

/// <summary>
/// The object repository folder of a project as the object browser keeps watch of it.
/// </summary>
public class LibrarySourceModelDirectoryMonitor
{
    public LibrarySourceModelDirectoryMonitor(LibrarySourceModel source)
    {
        Source = source;
    }

    public LibrarySourceModel Source { get; }
}
