/*
 * Creates lock-file mutexes and maps a name to its lock path: an existing file gets a hidden lock
 * file beside it, and any other name gets a hashed file in the temp folder.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using UiPath.Studio.Contracts.Wrappers;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.App.Utils;

public sealed class LockFileMutexFactory : IMutexFactory
{
    private readonly IFileSystem _fileSystem;

    public LockFileMutexFactory(IFileSystem fileSystem)
        => _fileSystem = fileSystem;

    public IMutex Create(bool initiallyOwned, string name, out bool createdNew)
    {
        var mutex = new LockFileMutex(GetLockFileAbsPath(name));
        // createdNew is true only when the exclusive open succeeded, so false means another holder
        // already has the lock.
        createdNew = mutex.Acquire();
        return mutex;
    }

    public string GetHashedName(string name)
        => GetLockFileAbsPath(name);

    internal string GetLockFileAbsPath(string name)
    {
        try
        {
            var path = Path.GetFullPath(name);
            if (_fileSystem.File.Exists(path))
            {
                var dirName = Path.GetDirectoryName(path);
                var fileName = Path.GetFileName(path);
                if(dirName is null)
                    dirName = string.Empty;
                // Example: an existing C:\proj\Main.xaml maps to C:\proj\.Main.xaml.lock.
                return Path.Combine(dirName, $".{fileName}.lock");
            }
        }
        catch (Exception)
        {
            // Silent catch
        }

        // Reached for names that are not existing files or whose path can't be resolved; the hash
        // is of the name as given.
        return Path.Combine(Path.GetTempPath(), HashUtils.ComputeSHA256Hash(name));
    }
}
