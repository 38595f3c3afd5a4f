/*
 * Keeps a design-time index of type definitions keyed by full type name, together with the type
 * names each source file declares and whether that file is dirty. Writers replace, refresh or
 * remove a file's entries, or mark a file dirty and queue it. Readers look up one type, one file's
 * types or all cached types. Each method takes a ReaderWriterLock with a 2500 ms timeout, swallows
 * any exception including that timeout, and releases the lock only if it holds it; readers then
 * return null.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Shared.Extensions;
using UiPath.Shared.Events;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Models
{
    [SuppressMessage("General Rules", "GR001:Do not use concurrent collections", Justification = "<Pending>")]
    [SuppressMessage("General Rules", "GR002:Do not use Synchronization Methods", Justification = "<Pending>")]
    public sealed class DesignTimeTypeDefinitionCache
    {
        /// <summary>
        /// All files share this map, so when a file declares a type name that another file already
        /// stored, it overwrites that entry.
        /// </summary>
        private readonly Dictionary<string, TypeDefinitionModel> _cachedTypes = new();
        private readonly Dictionary<string, FileModel> _fileToTypeMap = new();

        /// <summary>
        /// Milliseconds to wait for a lock; on timeout the acquire throws inside the try, so the
        /// method's catch runs and nothing is changed.
        /// </summary>
        private const int DefaultTimeout = 2500;
        private readonly ReaderWriterLock _lock = new();

        /// <summary>
        /// MarkDirty queues paths here until RemoveQueuedFileUpdate drops them; the set itself is
        /// returned, so reads through this property take no lock.
        /// </summary>
        public HashSet<string> QueuedFileUpdates { get; } = new();

        // A lock that timed out was never taken, so it is released only when held. A read lock
        // taken inside a write lock shows as the write lock.
        private void ReleaseWriterLock()
        {
            if (_lock.IsWriterLockHeld)
            {
                _lock.ReleaseWriterLock();
            }
        }

        private void ReleaseReaderLock()
        {
            if (_lock.IsReaderLockHeld || _lock.IsWriterLockHeld)
            {
                _lock.ReleaseReaderLock();
            }
        }

        public void SetFileModel(string filePath, TypeDefinitionModel[] models)
        {
            try
            {
                _lock.AcquireWriterLock(DefaultTimeout);
                // This only adds or replaces: names listed for this file before but absent from
                // models keep their entries in _cachedTypes.
                var fileModel = new FileModel(filePath, models.Select(x => x.Type).ToHashSet());
                _fileToTypeMap[filePath] = fileModel;
                foreach (var model in models)
                {
                    _cachedTypes[model.Type] = model;
                }
            }
            catch
            {
                // Ignored
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        public void DeleteFileEntry(string fileName)
        {
            try
            {
                _lock.AcquireWriterLock(DefaultTimeout);
                // Entries are removed by name, so an entry stored under one of these names by
                // another file is removed as well.
                if (_fileToTypeMap.TryGetValue(fileName, out var typeNames))
                {
                    foreach (var type in typeNames.TypeNames)
                    {
                        _cachedTypes.Remove(type);
                    }

                    _fileToTypeMap.Remove(fileName);
                }
            }
            catch
            {
                // Ignored
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        public void MarkDirty(string filePath)
        {
            try
            {
                _lock.AcquireWriterLock(DefaultTimeout);
                // The known type names are kept and IsDirty is set; a path not seen before gets an
                // empty name set.
                _fileToTypeMap[filePath] = new FileModel(filePath, _fileToTypeMap.GetValueOrDefault(filePath)?.TypeNames, true);
                QueuedFileUpdates.Add(filePath);
            }
            catch
            {
                // Ignored
            }
            finally
            {
                // This is raised in finally, so listeners are told even when the lock timed out,
                // and before the writer lock is released.
                OnFileModified.SafeInvoke(this, filePath);
                ReleaseWriterLock();
            }
        }

        public EventHandler<string>? OnFileModified;
        
        public void RemoveQueuedFileUpdate(string filePath)
        {
            try
            {
                _lock.AcquireWriterLock(DefaultTimeout);
                QueuedFileUpdates.Remove(filePath);
            }
            catch
            {
                // Ignored
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        public void UpdateTypeDefinitionsFromFile(string filePath)
        {
            try
            {
                _lock.AcquireWriterLock(DefaultTimeout);
                var itemTypeDefinitions = TypeDefinitionModelExtensions.GetTypeDeclarations(filePath);
                var itemsToDelete = new HashSet<string>();
                var currentTypes = new HashSet<string>();
                if (_fileToTypeMap.TryGetValue(filePath, out var value) && value.TypeNames != null)
                {
                    // Starts as the file's previous names and loses each one found again; for
                    // previous {A.X, A.Y} and current {A.X, A.Z}, A.X keeps its model, A.Z gets a
                    // new one and A.Y is removed.
                    itemsToDelete = new HashSet<string>(value.TypeNames);
                }

                foreach (var itemTypeDefinition in itemTypeDefinitions)
                {
                    var (ns, fullType) = itemTypeDefinition.GetFullType();
                    currentTypes.Add(fullType);
                    var removed = itemsToDelete.Remove(fullType);
                    if (removed)
                    {
                        // A type that is already known keeps its existing cached model untouched.
                        continue;
                    }

                    var fileDefinition = new TypeDefinitionModel(filePath, fullType,
                        ns, null, null);
                    _cachedTypes[fullType] = fileDefinition;
                }

                foreach (var item in itemsToDelete)
                {
                    _cachedTypes.Remove(item);
                }

                _fileToTypeMap[filePath] = new FileModel(filePath, currentTypes);
            }
            catch
            {
                // Ignored
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        public TypeDefinitionModel? GetModel(string typeName)
        {
            try
            {
                _lock.AcquireReaderLock(DefaultTimeout);
                // The exact full name is tried first, then the first value ending in '.' plus the
                // name, so 'Foo' finds 'A.Foo'; when several values match, the dictionary's
                // enumeration order picks one.
                return _cachedTypes.GetValueOrDefault(typeName) ??
                       _cachedTypes.Values.FirstOrDefault(val => val.Type.EndsWith("." + typeName));
            }
            catch
            {
                return null;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        public FileModel? GetFileModel(string filePath)
        {
            try
            {
                _lock.AcquireReaderLock(DefaultTimeout);
                // The indexer throws for an unknown path, and the catch turns that into null.
                return _fileToTypeMap[filePath];
            }
            catch
            {
                return null;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        public IEnumerable<TypeDefinitionModel>? GetTypesForFile(string filePath)
        {
            try
            {
                _lock.AcquireReaderLock(DefaultTimeout);
                if (!_fileToTypeMap.TryGetValue(filePath, out var fileModel))
                {
                    // An unknown file gives an empty list, while a failure gives null.
                    return Array.Empty<TypeDefinitionModel>();
                }
                
                // GetModel takes and releases its own nested read lock on this thread; a name with
                // no match yields a null element.
                return fileModel.TypeNames.Select(GetModel).ToList();
            }
            catch
            {
                return null;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        public IEnumerable<TypeDefinitionModel>? GetCachedTypes()
        {
            try
            {
                _lock.AcquireReaderLock(DefaultTimeout);
                // The values are copied into a list so the result can be enumerated after the lock
                // is released.
                return _cachedTypes.Values.ToList();
            }
            catch
            {
                return null;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }
    }
}
