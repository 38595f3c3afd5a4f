/*
 * Computes and prepares the folders under a project's .local/.globalvariables directory where
 * global variable assemblies live, including a .tmp subfolder for copies. It also deletes files
 * from those folders. Methods returning a path swallow every exception and return null, so callers
 * must check for null. Deletions run as background tasks with retries and are not awaited.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Shared;

namespace UiPath.Studio.Workflow.Shared.GlobalVariables
{
    public static class GlobalVariablesPathUtils
    {
        /// <summary>
        /// Returns projectDirectory/.local/.globalvariables after ensuring it exists, or null if
        /// anything throws.
        /// </summary>
        public static string GetLocalVariablesDirectory(IFileSystem fileSystem, string projectDirectory)
            => ExecuteWithTryCatch(() =>
            {
                var localAssemblyDir = GetLocalVariablesAssemblyDir(fileSystem, projectDirectory);
                fileSystem.EnforceDirectory(localAssemblyDir);
                return localAssemblyDir;
            });

        /// <summary>
        /// If a copy with the same file name already exists in .tmp, that copy is written back over
        /// the source assembly. Otherwise the source is copied into .tmp. Either way the .tmp path
        /// is returned, or null on any exception.
        /// </summary>
        public static string CreateAssemblyTempCopy(IFileSystem fileSystem, string projectDirectory, string sourceAssemblyPath)
        => ExecuteWithTryCatch(() =>
        {
            var tempVariablesDir = GetTempVariablesAssemblyDir(fileSystem, projectDirectory);
            fileSystem.EnforceDirectory(tempVariablesDir);

            var tempVariablesAssemblyPath = fileSystem.Path.Combine(tempVariablesDir, GetDllNameFromPath(fileSystem, sourceAssemblyPath));

            if (fileSystem.File.Exists(tempVariablesAssemblyPath))
            {
                fileSystem.File.Copy(tempVariablesAssemblyPath, sourceAssemblyPath, true);
                return tempVariablesAssemblyPath;
            }

            fileSystem.File.Copy(sourceAssemblyPath, tempVariablesAssemblyPath, true);
            return tempVariablesAssemblyPath;
        });

        /// <summary>
        /// A null project directory or a missing .tmp folder is a silent no-op.
        /// </summary>
        public static void TryCleanTempAssemblies(IFileSystem fileSystem, string? projectDirectory)
        {
            if (projectDirectory == null)
            {
                return;
            }

            var tempDir = GetTempVariablesAssemblyDir(fileSystem, projectDirectory);

            if (!fileSystem.Directory.Exists(tempDir))
            {
                return;
            }

            // Each file gets its own thread-pool task that calls ExecuteWithRetry with the
            // arguments 10, 500 and false. The method returns before any deletion finishes.
            fileSystem.Directory.EnumerateFiles(tempDir).ForEach(file => Task.Run(() => ExceptionMethods.ExecuteWithRetry(() => fileSystem.File.Delete(file), 10, 500, false)));
        }

        /// <summary>
        /// Deletes every file directly inside outputDirectory except the one whose path is
        /// string-equal to assemblyPath. Null or missing directories do nothing.
        /// </summary>
        public static void TryCleanRealAssembliesExcept(IFileSystem fileSystem, string? outputDirectory, string assemblyPath)
        {
            if (outputDirectory == null)
            {
                return;
            }

            if (!fileSystem.Directory.Exists(outputDirectory))
            {
                return;
            }

            fileSystem.Directory.EnumerateFiles(outputDirectory).ForEach(file =>
            {
                if (file == assemblyPath)
                {
                    return;
                }

                Task.Run(() => ExceptionMethods.ExecuteWithRetry(() => fileSystem.File.Delete(file), 10, 500, false));
            });
        }

        /// <summary>
        /// Keeps only the letters and digits of the reference and takes at most the first ten. For
        /// example, "a+B/c=1" gives "GlobalVariablesaBc1". A null reference throws.
        /// </summary>
        public static string GetAssemblyName(string uniqueReference) =>
            $"GlobalVariables{new string(uniqueReference.Where(ch => char.IsLetterOrDigit(ch)).Take(10).ToArray())}";

        private static string GetTempVariablesAssemblyDir(IFileSystem fileSystem, string projectDirectory) =>
            fileSystem.Path.Combine(GetLocalVariablesAssemblyDir(fileSystem, projectDirectory), ".tmp");

        private static string GetLocalVariablesAssemblyDir(IFileSystem fileSystem, string projectDirectory) =>
            fileSystem.Path.Combine(projectDirectory, ".local", ".globalvariables");

        private static string GetDllNameFromPath(IFileSystem fileSystem, string assemblyPath) => fileSystem.Path.GetFileName(assemblyPath);

        /// <summary>
        /// Any exception is discarded and null is returned in place of the path.
        /// </summary>
        private static string ExecuteWithTryCatch(Func<string> func)
        {
            try
            {
                return func();
            }
            catch(Exception)
            {
                return null;
            }
        }
    }
}
