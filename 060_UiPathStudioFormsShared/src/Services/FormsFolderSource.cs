namespace UiPath.Studio.Forms.Shared.Services;

/// <summary>A folder the forms repository looks in: the project's or a package's.</summary>
public sealed class FormsFolderSource
{
    public delegate FormsFolderSource Factory(string folderPath);

    public FormsFolderSource(string folderPath)
    {
        FolderPath = folderPath;
    }

    public string FolderPath { get; }
}
