using System;

namespace UiPath.Studio.Contracts;

/// <summary>
/// This structure is used to transport the data from one user to another.
/// </summary>
[Serializable]
public sealed class DiffFileInfo
{
    /// <summary>
    /// The file name. This is how the file should look like for our current message.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// The file path to the file. Neccesary for information presented in detail in the collaboration
    /// dialog.
    /// </summary>
    public string FilePath { get; set; }

    public DiffFileInfo(string filePath, string title = null)
    {
        Title = title ?? filePath;
        FilePath = filePath;
    }
}
