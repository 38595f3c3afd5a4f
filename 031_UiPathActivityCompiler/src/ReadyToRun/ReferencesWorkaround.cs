/*
 * For one assembly, finds each referenced assembly in the reference directories and retargets that
 * file's own references to the versions the given assembly uses. It then saves each changed copy
 * under its own new temporary directory. Callers get back the list of those directories, which
 * grows across calls, and Dispose deletes every one of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mono.Cecil;

namespace UiPath.ActivityCompiler.ReadyToRun
{
    internal class ReferencesWorkaround : IDisposable
    {
        private readonly string[] _referenceDirectories;
        /// <summary>
        /// Holds every temporary directory created so far, across all calls. It is both the
        /// returned result and what Dispose removes.
        /// </summary>
        private readonly List<string> _modifiedReferencesDirectories = new List<string>();

        public ReferencesWorkaround(IEnumerable<string> referenceDirectories)
        {
            _referenceDirectories = referenceDirectories.ToArray();
        }

        public IEnumerable<string> GetModifiedReferencesDirectories(string assemblyFile)
        {
            try
            {
                return GetModifiedReferencesDirectoriesCore(assemblyFile);
            }
            catch (Exception e)
            {
                // Any failure, such as an unreadable file or duplicate reference names, is traced
                // and gives an empty result. Directories created before the failure stay listed
                // for Dispose.
                Trace.TraceError(e.Message);
                return Array.Empty<string>();
            }
        }

        private IEnumerable<string> GetModifiedReferencesDirectoriesCore(string assemblyFile)
        {
            using var assembly = AssemblyDefinition.ReadAssembly(assemblyFile);
            var assemblyReferences = assembly.MainModule.AssemblyReferences;
            var assemblyWideVersions = assemblyReferences.ToDictionary(r => r.Name, r => r.Version);

            foreach (var referenceFile in assemblyReferences.Select(GetReferenceFile).Where(file => file != null))
            {
                using var referenceAssemblyDefinition = AssemblyDefinition.ReadAssembly(referenceFile);
                // Only modules flagged IL-only are rewritten; all others are skipped unchanged.
                if (!referenceAssemblyDefinition.MainModule.Attributes.HasFlag(Mono.Cecil.ModuleAttributes.ILOnly))
                    continue;

                var modified = false;
                foreach (var reference in referenceAssemblyDefinition.MainModule.AssemblyReferences)
                {
                    if (assemblyWideVersions.TryGetValue(reference.Name, out var assemblyWideVersion) && reference.Version != assemblyWideVersion)
                    {
                        reference.Version = assemblyWideVersion;
                        modified = true;
                    }
                }

                if (!modified)
                    continue;

                // A random subdirectory lets the copy keep its original file name.
                var directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(directory);
                _modifiedReferencesDirectories.Add(directory);
                referenceAssemblyDefinition.Write(Path.Combine(directory, Path.GetFileName(referenceFile)));
            }

            return _modifiedReferencesDirectories;
        }

        private string GetReferenceFile(AssemblyNameReference reference)
        {
            // The first directory, in the given order, that holds Name.dll wins. Null means none
            // was found, and the caller filters it out.
            return _referenceDirectories.Select(dir => Path.Combine(dir, reference.Name + ".dll")).FirstOrDefault(File.Exists);
        }

        public void Dispose()
        {
            foreach (var dir in _modifiedReferencesDirectories)
                Directory.Delete(dir, recursive: true);
        }
    }
}
