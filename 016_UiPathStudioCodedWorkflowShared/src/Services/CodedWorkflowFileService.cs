/*
 * Reads and writes text files through an abstract file system while serializing access per path.
 * Each path gets its own reader-writer lock, created on first use and held in a concurrent
 * dictionary, so reads of one path can overlap while a write excludes them. ReadFile and WriteFile
 * throw when the lock cannot be taken in time; TryReadFile retries transient I/O failures and
 * reports any failure as false.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using Polly;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class CodedWorkflowFileService : ICodedWorkflowFileService
{
    private readonly ConcurrentDictionary<string, ReaderWriterLockSlim> _locks = new();
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Milliseconds, i.e. 10 s, for both read and write lock waits.
    /// </summary>
    private const int _timeoutAcquireLock = 10000;

    public CodedWorkflowFileService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Paths are keys exactly as given, so two spellings of one file get separate locks.
    /// </summary>
    private ReaderWriterLockSlim GetLockForPath(string path) => _locks.GetOrAdd(path, _ => new ReaderWriterLockSlim());

    /// <summary>
    /// Read errors are traced and return null unless throwOnError is set; a lock timeout throws
    /// either way.
    /// </summary>
    public string ReadFile(string path, bool throwOnError = false)
    {
        var resourceLock = GetLockForPath(path);
        if (resourceLock.TryEnterReadLock(_timeoutAcquireLock))
        {
            try
            {
                return _fileSystem.File.ReadAllText(path);
            }
            catch (Exception e) when (!throwOnError)
            {
                e.Trace();
                return null;
            }
            finally
            {
                resourceLock.ExitReadLock();
            }
        }

        throw new TimeoutException($"Could not acquire read lock for {path} within the specified time.");
    }

    public void WriteFile(string path, string content)
    {
        var resourceLock = GetLockForPath(path);

        if (resourceLock.TryEnterWriteLock(_timeoutAcquireLock))
        {
            try
            {
                _fileSystem.File.WriteAllText(path, content);
            }
            catch (Exception e)
            {
                e.Trace();
                throw;
            }
            finally
            {
                resourceLock.ExitWriteLock();
            }
        }
        else
        {
            throw new TimeoutException($"Could not acquire write lock for {path} within the specified time.");
        }
    }

    public bool TryReadFile(string path, out string result)
    {
        result = null;
        var resourceLock = GetLockForPath(path);

        if (resourceLock.TryEnterReadLock(_timeoutAcquireLock))
        {
            try
            {
                // Up to five retries 200 ms apart on IOException or UnauthorizedAccessException,
                // so at most six attempts and about one second of waiting, all while the read lock
                // is held. Other exceptions fail at once.
                var retryPolicy =
                    Policy.Handle<IOException>()
                        .Or<UnauthorizedAccessException>()
                        .WaitAndRetry(5, i => TimeSpan.FromMilliseconds(200));
                result = retryPolicy.Execute(() => _fileSystem.File.ReadAllText(path));
                return true;
            }
            catch (Exception e)
            {
                e.Trace();
                result = null;
                return false;
            }
            finally
            {
                resourceLock.ExitReadLock();
            }
        }
        // A lock timeout returns false without throwing, unlike ReadFile.
        result = null;
        return false;
    }
}
