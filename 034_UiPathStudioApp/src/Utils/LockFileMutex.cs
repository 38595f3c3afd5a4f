/*
 * Implements the mutex contract with an exclusively opened lock file: holding the open stream is
 * holding the lock, and disposing closes the stream and deletes the file.
 */
using System;
using System.IO;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Utils;

public sealed class LockFileMutex : IMutex
{
    private readonly string _fileName;
    private Stream? _stream;

    public LockFileMutex(string fileName)
        => _fileName = fileName;

    internal bool Acquire()
    {
        try
        {
            // FileShare.None makes a second open of the same file fail while this stream is alive,
            // which is what makes the file act as a lock.
            _stream = new FileStream(_fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            return true;
        }
        catch (IOException e) when (e.Message.Contains(_fileName))
        {
            // Only an IOException whose message names the lock file means the lock is taken; any
            // other exception propagates.
            return false;
        }
    }

    public void Dispose()
    {
        if (_stream == null)
        {
            return;
        }
        _stream.Dispose();
        try
        {
            File.Delete(_fileName);
        }
        catch (Exception)
        {
            // Silent catch
        }
    }

    /// <summary>
    /// Reports whether Acquire managed to open the file; no waiting happens.
    /// </summary>
    public bool WaitOne(int _)
        => _stream != null;
}
