/*
 * Creates and maintains the folders holding compiled global variable assemblies:
 * .local/.globalvariables under the project, and a .tmp folder inside it. The directory and copy
 * helpers return null instead of throwing. The cleanup helpers start background deletions and
 * return without waiting. GetAssemblyName turns a serialization reference into a short file name.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.Shared;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    public static class GlobalVariablesPathUtils
    {
        public static string GetLocalVariablesDirectory(IFileSystem fileSystem, string projectDirectory) =>
            ExecuteWithTryCatch(() =>
            {
                var localVariablesAssemblyDir = GetLocalVariablesAssemblyDir(fileSystem, projectDirectory);

                fileSystem.EnforceDirectory(localVariablesAssemblyDir);

                return localVariablesAssemblyDir;
            });

        /// <summary>
        /// If .tmp already holds a file with the same name, that copy is written back over the
        /// source path. Otherwise the source is copied into .tmp. Either way the .tmp path is
        /// returned, or null on any exception.
        /// </summary>
        public static string CreateAssemblyTempCopy(IFileSystem fileSystem, string projectDirectory, string sourceAssemblyPath) =>
            ExecuteWithTryCatch(() =>
            {
                var tempVariablesAssemblyDir = GetTempVariablesAssemblyDir(fileSystem, projectDirectory);

                fileSystem.EnforceDirectory(tempVariablesAssemblyDir);

                var assemblyPath = fileSystem.Path.Combine(tempVariablesAssemblyDir, GetDllNameFromPath(fileSystem, sourceAssemblyPath));
                if (fileSystem.File.Exists(assemblyPath))
                {
                    fileSystem.File.Copy(assemblyPath, sourceAssemblyPath, true);
                    return assemblyPath;
                }

                fileSystem.File.Copy(sourceAssemblyPath, assemblyPath, true);

                return assemblyPath;
            });


        public static void TryCleanTempAssemblies(IFileSystem fileSystem, string projectDirectory)
        {
            if (projectDirectory is null)
                return;

            var tempVariablesAssemblyDir = GetTempVariablesAssemblyDir(fileSystem, projectDirectory);
            if (!fileSystem.Directory.Exists(tempVariablesAssemblyDir))
                return;

            // Each deletion runs on its own task through ExceptionMethods.ExecuteWithRetry, so a
            // failing delete can be retried without blocking the caller; nothing awaits these
            // tasks.
            fileSystem.Directory
                .EnumerateFiles(tempVariablesAssemblyDir)
                .ForEach(file =>
                {
                    _ = Task.Run(() =>
                    {
                        ExceptionMethods.ExecuteWithRetry(() => fileSystem.File.Delete(file), 10, 500);
                    });
                });
        }

        public static void TryCleanRealAssembliesExcept(IFileSystem fileSystem, string outputDirectory, string assemblyPath)
        {
            if (outputDirectory is null)
                return;

            if (!fileSystem.Directory.Exists(outputDirectory))
                return;

            fileSystem.Directory
                .EnumerateFiles(outputDirectory)
                .ForEach(file =>
                {
                    // This is plain string equality, so the kept path must be spelled exactly as
                    // EnumerateFiles returns it; Run builds it with Path.Combine from the same
                    // directory.
                    if(file == assemblyPath)
                        return;

                    _ = Task.Run(() =>
                    {
                        ExceptionMethods.ExecuteWithRetry(() => fileSystem.File.Delete(file), 10, 500);
                    });
                });
        }

        /// <summary>
        /// Keeps only the first ten letters or digits of the reference, so Ab+9/Cd=Ef12Gh gives
        /// GlobalVariablesAb9CdEf12G. Equal references give equal names.
        /// </summary>
        public static string GetAssemblyName(string uniqueReference) =>
            $"GlobalVariables" + new string(uniqueReference.Where(ch => char.IsLetterOrDigit(ch)).Take(10).ToArray());

        private static string GetTempVariablesAssemblyDir(IFileSystem fileSystem, string projectDirectory) =>
            fileSystem.Path.Combine(GetLocalVariablesAssemblyDir(fileSystem, projectDirectory), ".tmp");

        private static string GetLocalVariablesAssemblyDir(IFileSystem fileSystem, string projectDirectory) =>
            fileSystem.Path.Combine(projectDirectory, ".local", ".globalvariables");
        
        private static string GetDllNameFromPath(IFileSystem fileSystem, string assemblyPath) =>
            fileSystem.Path.GetFileName(assemblyPath);

        /// <summary>
        /// Traces and returns null on any exception, so callers must treat a null path as failure,
        /// as GlobalVariablesShellService does.
        /// </summary>
        private static string ExecuteWithTryCatch(Func<string> func)
        {
            try
            {
                return func.Invoke();
            }
            catch (Exception e)
            {
                ExceptionMethods.Trace(e);
                return null;
            }
        }
    }
}
