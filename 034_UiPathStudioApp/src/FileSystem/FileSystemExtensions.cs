/*
 * Static helpers over the System.IO.Abstractions file system for clearing attributes, deleting and
 * copying directory trees, enumerating files while ignoring errors, making temporary names and
 * folders, normalizing paths, and picking a free name by adding a suffix. The name-picking helpers
 * only check existence and return a path without creating anything, while GetTemporaryDirectory
 * and CreateRandomTempFolder create the directory they return.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.FileSystem;

public static class FileSystemExtensions
{
    /// <summary>
    /// Attempt cap shared by GetRandomTempFileName and the underscore-suffix helpers; reaching it
    /// throws.
    /// </summary>
    private const int MaxRetriesFileName = 10000;

    public static void ClearFlagRecursively(this IDirectoryInfo directory, FileAttributes flag)
    {
        // Clears the flag on the directory itself, then on every file and subdirectory at any
        // depth.
        directory.Attributes &= ~flag;

        var files = directory.EnumerateFileSystemInfos("*", SearchOption.AllDirectories);
        files?.ForEach(f => f.Attributes &= ~flag);
    }

    public static void ClearFlag(this IFileSystem fileSystem, string filePath, FileAttributes flag)
    {
        var fileInfo = fileSystem.FileInfo.New(filePath);
        fileInfo.Attributes &= ~flag;
    }

    public static void DeleteWithReadOnlyContent(this IDirectoryInfo directory)
    {
        // Read-only entries are cleared first so the recursive delete is not stopped by them.
        ClearFlagRecursively(directory, FileAttributes.ReadOnly);
        directory.Delete(true);
    }

    public static IEnumerable<string> EnumerateFilesSafe(
        this DirectoryBase directory, string path, string searchPattern,
        SearchOption searchOption = SearchOption.TopDirectoryOnly,
        Predicate<string> directoryFilter = null)
    {
        // Errors at any level are swallowed, so an unreadable directory simply contributes no
        // files.
        var result = Enumerable.Empty<string>();
        try
        {
            result = directory.EnumerateFiles(path, searchPattern);
        }
        catch (Exception)
        {
            // ignore
        }

        if (searchOption == SearchOption.AllDirectories)
        {
            try
            {
                // Descends only into subdirectories accepted by directoryFilter, and a rejected
                // one drops its whole subtree; a null filter accepts all. Each level's results are
                // concatenated lazily.
                foreach (var subDir in directory.EnumerateDirectories(path).Where(d => directoryFilter?.Invoke(d) ?? true))
                    result = result.Concat(directory.EnumerateFilesSafe(subDir, searchPattern, searchOption, directoryFilter));
            }
            catch (Exception)
            {
                // ignore
            }
        }

        return result;
    }

    public static string GetTemporaryDirectory(this IFileSystem fileSystem)
    {
        string path;
        do
        {
            // Draws random names under the temp folder until one is not an existing directory,
            // with no attempt limit.
            path = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), fileSystem.Path.GetRandomFileName());
        }
        while (fileSystem.Directory.Exists(path));

        fileSystem.Directory.CreateDirectory(path);
        return path;
    }
    
    public static string GetRandomTempFileName(this PathBase path)
    {
        // Does not check whether the name is already taken.
        return path.Combine(path.GetTempPath(), path.GetRandomFileName());
    }

    public static string GetRandomTempFileName(this IFileSystem fileSystem)
    {
        string fullPath;
        var tries = 0;
        do
        {
            // Throws after MaxRetriesFileName names that all exist as files; the chosen file is
            // not created.
            if (tries >= MaxRetriesFileName)
            {
                throw new Exception(strings.FileAlreadyExistsError);
            }

            fullPath = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), fileSystem.Path.GetRandomFileName());
            tries++;
        }
        while (fileSystem.File.Exists(fullPath));

        return fullPath;
    }

    public static string TrimDirectorySeparator(this IFileSystem fileSystem, string fullPath)
    {
        // GetDirectoryName gives null for a root such as C:\, so the root keeps its separator;
        // C:\a\b\ becomes C:\a\b, and repeated trailing separators of either kind are all removed.
        if (fileSystem.Path.GetDirectoryName(fullPath) != null) //don't remove trailing directory separator for root
        {
            fullPath = fullPath.TrimEnd(fileSystem.Path.DirectorySeparatorChar, fileSystem.Path.AltDirectorySeparatorChar);
        }

        return fullPath;
    }

    public static string TrimSpacesInNewDirectories(this IFileSystem fileSystem, string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;

        var result = input;

        try
        {
            List<string> dirList = new();
            var dirInfo = fileSystem.DirectoryInfo.New(input);
            var spacedFolderFound = false;

            // Walks up from the input to the first existing directory, collecting trimmed names of
            // the missing segments and then that ancestor's full path. With C:\Work existing,
            // C:\Work\ a \b collects b, a, C:\Work, reversed and combined into C:\Work\a\b; if no
            // ancestor exists the input is returned unchanged.
            while (true)
            {
                if (dirInfo is null)
                {
                    spacedFolderFound = false;
                    break;
                }

                if (dirInfo.Exists)
                {
                    dirList.Add(dirInfo.FullName);
                    break;
                }

                var currentNameTrimmed = dirInfo.Name.Trim();

                if (dirInfo.Name != currentNameTrimmed)
                {
                    spacedFolderFound = true;
                }

                dirList.Add(currentNameTrimmed);

                dirInfo = dirInfo.Parent;
            }

            // Rebuilds only when some segment had leading or trailing spaces; otherwise the input
            // string is returned as is.
            if (spacedFolderFound)
            {
                dirList.Reverse();
                result = fileSystem.Path.Combine(dirList.ToArray());
            }
        }
        catch (Exception ex)
        {
            // On any error the input is returned unchanged.
            ex.Trace("TrimSpacesInNewDirectories");
        }

        return result;
    }

    public static string GetFullPathWithoutExtension(this IFileSystem fileSystem, string path)
    {
        return fileSystem.Path.Combine(fileSystem.Path.GetDirectoryName(path), fileSystem.Path.GetFileNameWithoutExtension(path));
    }

    public static string GetUniquePath(this IFileSystem fileSystem, string path)
    {
        var tryCount = 1;
        var fullPathWithoutExt = GetFullPathWithoutExtension(fileSystem, path);
        var extension = fileSystem.Path.GetExtension(path);
        var newPath = path;
        // Tries numbered copies until neither a file nor a directory has the name, with no attempt
        // limit; for C:\d\a.txt the candidates are C:\d\a - {copy text} (1).txt, then (2) and so
        // on, the copy text coming from localized resources.
        while (fileSystem.File.Exists(newPath) || fileSystem.Directory.Exists(newPath))
        {
            newPath = $"{fullPathWithoutExt} - {strings.Copy_Text} ({tryCount}){extension}";
            tryCount++;
        }

        return newPath;
    }

    public static IEnumerable<string> GetFullPaths(this IFileSystem fileSystem, string parentFolder, IEnumerable<string> relativePaths)
    {
        // Alternate separators become the primary one after combining; nothing runs until the
        // result is enumerated.
        return relativePaths.Select(path =>
            fileSystem.Path.Combine(parentFolder, path)
                .Replace(fileSystem.Path.AltDirectorySeparatorChar, fileSystem.Path.DirectorySeparatorChar));
    }

    public static string TryGetDirectoryParent(this IFileSystem fileSystem, string directory)
    {
        try
        {
            // Null when there is no parent or any exception occurs, which is traced.
            return fileSystem.DirectoryInfo.New(directory)?.Parent?.FullName;
        }
        catch (Exception e)
        {
            e.Trace("TryGetDirectoryParent");
        }
        return null;
    }
    
    public static string GetUniquePathWithUnderscore(
        this IFileSystem fileSystem,
        string path,
        [AllowNull] HashSet<string> restrictedPaths = null)
    {
        // restrictedPaths lets a caller reserve names not yet on disk; a null set reserves
        // nothing.
        if (!fileSystem.File.Exists(path) && restrictedPaths?.Contains(path) != true)
            return path;

        var numberOfTries = 1;

        var fileWithoutExtension = fileSystem.Path.GetFileNameWithoutExtension(path);
        var fileExtension = fileSystem.Path.GetExtension(path);
        var directoryName = fileSystem.Path.GetDirectoryName(path);

        // For C:\d\a.txt the candidates are C:\d\a_1.txt, C:\d\a_2.txt and so on, each suffix
        // replacing the previous one rather than stacking.
        while ((fileSystem.File.Exists(path) || restrictedPaths?.Contains(path) == true)
            && numberOfTries < MaxRetriesFileName)
        {
            path = fileSystem.Path.Combine(directoryName, $"{fileWithoutExtension}_{numberOfTries}{fileExtension}");
            numberOfTries++;
        }

        // ArgumentException once the counter reaches MaxRetriesFileName.
        if (numberOfTries == MaxRetriesFileName)
        {
            throw new ArgumentException(strings.FileAlreadyExistsError, nameof(path));
        }

        return path;
    }

    public static string GetUniqueDirectoryWithUnderscore(this IFileSystem fileSystem, string directoryPath)
    {
        if (!fileSystem.Directory.Exists(directoryPath))
            return directoryPath;

        var numberOfTries = 1;

        // The suffix goes on the last segment under the same parent, so C:\p\out becomes
        // C:\p\out_1, then C:\p\out_2.
        var directoryName = fileSystem.DirectoryInfo.New(directoryPath).Name;
        var parentDirectoryPath = fileSystem.TryGetDirectoryParent(directoryPath);

        while (fileSystem.Directory.Exists(directoryPath) && numberOfTries < MaxRetriesFileName)
        {
            directoryPath = fileSystem.Path.Combine(parentDirectoryPath, $"{directoryName}_{numberOfTries}");
            numberOfTries++;
        }

        if (numberOfTries == MaxRetriesFileName)
            throw new ArgumentException(strings.FileAlreadyExistsError, nameof(directoryPath));

        return directoryPath;
    }

    public static string CreateRandomTempFolder(this IFileSystem fileSystem)
    {
        // Uses a single random name with no existence check before creating the directory.
        string path = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), fileSystem.Path.GetRandomFileName());
        fileSystem.Directory.CreateDirectory(path);
        return path;
    }

    public static bool IsDirectoryEmpty(this IFileSystem fileSystem, string path)
    {
        // True when the directory holds no files and no subdirectories.
        return !fileSystem.Directory.EnumerateFileSystemEntries(path).Any();
    }

    public static void CopyDirectory(this IFileSystem fileSystem, string source, string destination)
    {
        var dirInfo = fileSystem.DirectoryInfo.New(source);

        if (!fileSystem.Directory.Exists(destination))
        {
            fileSystem.Directory.CreateDirectory(destination);
        }

        var files = dirInfo.GetFiles();
        foreach (var file in files)
        {
            var temppath = fileSystem.Path.Combine(destination, file.Name);
            // Existing destination files are overwritten, and the copy's ReadOnly flag is cleared.
            file.CopyTo(temppath, true);

            ClearFlag(fileSystem, temppath, FileAttributes.ReadOnly);
        }

        var directories = dirInfo.GetDirectories();
        foreach (var item in directories)
        {
            var temppath = fileSystem.Path.Combine(destination, item.Name);
            // Recurses into each subdirectory, creating each destination level when it does not
            // exist.
            CopyDirectory(fileSystem, item.FullName, temppath);
        }
    }
}
