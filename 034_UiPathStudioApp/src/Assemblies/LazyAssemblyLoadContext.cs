/*
 * Holds a map from assembly file name to file path and loads an assembly only when the runtime
 * asks this context to resolve that name. When two paths share a file name, the path whose version
 * parses to the higher NuGet version is kept. Equal or unreadable versions leave the path that was
 * registered first. Load returns the mapped assembly when its version meets the request, and
 * otherwise hands the request to the base implementation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using NuGet.Versioning;
using UiPath.Shared;

namespace UiPath.Studio.App.Assemblies
{
    public class LazyAssemblyLoadContext : AssemblyLoadContext
    {
        public Dictionary<string, string> AssemblyPaths { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public LazyAssemblyLoadContext(string name, bool isCollectible) : base(name, isCollectible)
        { }

        public void AddAssemblies(IEnumerable<string> assemblyPaths)
        {
            foreach (var assemblyPath in assemblyPaths)
            {
                var assemblyFileName = Path.GetFileNameWithoutExtension(assemblyPath);
                // A file name that is already present triggers the version comparison instead of
                // overwriting the stored path.
                if (!this.AssemblyPaths.TryAdd(assemblyFileName, assemblyPath))
                {
                    try
                    {
                        HandleDuplicateAssembly(assemblyPath, assemblyFileName);
                    }
                    catch (BadImageFormatException)
                    { } //The assembly is most probably an incompatible native dll.
                    catch (Exception exception)
                    {
                        exception.Trace(nameof(AddAssemblies));
                    }
                }
            }
        }

        private void HandleDuplicateAssembly(string candidateFile, string assemblyFileName)
        {
            var existingFile = this.AssemblyPaths[assemblyFileName];
            var existingFileVersion = GetSemanticVersion(existingFile);
            var candidateFileVersion = GetSemanticVersion(candidateFile);
            if (existingFileVersion == null || candidateFileVersion == null)
                return;

            // The comparison is semantic, so a candidate 1.10.0 replaces an existing 1.2.0 because
            // 10 is greater than 2 in the minor part.
            if (candidateFileVersion > existingFileVersion)
            {
                this.AssemblyPaths[assemblyFileName] = candidateFile;
                Trace.TraceInformation($"{nameof(LazyAssemblyLoadContext)}: Using {assemblyFileName} {candidateFileVersion} from {candidateFile} over {existingFileVersion} from {existingFile}");
            }
            else if (candidateFileVersion < existingFileVersion)
            {
                Trace.TraceInformation($"{nameof(LazyAssemblyLoadContext)}: Ignoring {assemblyFileName} {candidateFileVersion} from {candidateFile}, newer version {existingFileVersion} is already added");
            }
        }

        private SemanticVersion GetSemanticVersion(string file)
        {
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(file);
            // ProductVersion is tried first, so any prerelease tag it carries takes part in the
            // comparison, with FileVersion used as the fallback.
            string version = fileVersionInfo.ProductVersion;
            if (string.IsNullOrEmpty(version))
                version = fileVersionInfo.FileVersion;

            if (string.IsNullOrEmpty(version))
                return null;

            if (NuGetVersion.TryParse(version, out NuGetVersion fileVersion) && fileVersion != null)
            {
                return fileVersion;
            }
            else
            {
                return null;
            }
        }

        protected override Assembly Load(AssemblyName assemblyName)
        {
            // The requested simple name is matched against file names, so a file resolves only
            // when its name equals the assembly name.
            if (this.AssemblyPaths.TryGetValue(assemblyName.Name, out var assemblyPath))
            {
                var assembly = LoadFromAssemblyPath(assemblyPath);
                Trace.TraceInformation($"Loaded assembly: {assemblyPath}");
                if (assemblyName.Version == null || (assembly.GetName().Version is Version version && version >= assemblyName.Version))
                    return assembly;
            }

            return base.Load(assemblyName);
        }
    }
}
