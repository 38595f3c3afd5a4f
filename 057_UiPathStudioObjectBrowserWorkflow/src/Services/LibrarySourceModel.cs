namespace UiPath.Studio.ObjectBrowser.Workflow.Services;

/// <summary>
/// A source of objects: the folder that holds an object repository.
/// </summary>
public class LibrarySourceModel
{
    public LibrarySourceModel(string path)
    {
        Path = path;
    }

    public string Path { get; }
}
