namespace UiPath.Studio.App;

/// <summary>
/// A proxy service for System.IO.
/// </summary>
public interface IFileSystemUtilsService
{
    /// <summary>Creates a new directory.</summary>
    /// <param name="path">The path of the new directory.</param>
    void CreateDirectory(string path);

    /// <summary>Deletes an empty directory or, optionally, a directory and all its contents.</summary>
    /// <param name="path">The path of the directory to remove.</param>
    /// <param name="recursive">If it is <see langword="true" />, removes the directory, files, subdirectories, and their contents. If it is <see langword="false" />, removes the directory only if it is empty.</param>
    void DeleteDirectory(string path, bool recursive = false);

    /// <summary>
    /// Checks directory existence.
    /// </summary>
    bool DirectoryExists(string path);

    /// <summary>Deletes the specified file.</summary>
    /// <param name="path">The path of the file to delete.</param>
    void DeleteFile(string path);
}
