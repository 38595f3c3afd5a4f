/*
 * Helpers for a workflow project: restoring its dependencies through a package manager, creating
 * the .local and .project folders beside a project file, and wrapping an exception as a faulted
 * task. The folder helpers take the path of the project file, not of a folder, and place the new
 * folder in that file's directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NuGet.Configuration;
using UiPath.NuGet;
using UiPath.NuGet.UiPathUtils;
using UiPath.Shared;

namespace UiPath.Project
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Builds one install command from the project's target framework, name, local data folder
        /// and dependency list. A null source list becomes an empty array, and the token is set on
        /// the command so that the install can be cancelled.
        /// </summary>
        public static async Task<InstallPackagesResult> Restore(this IWorkflowProject project, IPackageManager packageManager, IEnumerable<PackageSource> sources, CancellationToken cancellationToken)
            => await packageManager.InstallPackages(new ConfigurationInstallPackageCommand(project.TargetFramework, project.Name, project.LocalDataDirectory,
                                                                                          sources ?? Array.Empty<PackageSource>(),
                                                                                          project.Dependencies, scnCompatCheck: true) { CancellationToken = cancellationToken });

        /// <summary>
        /// Creates the folder if it is missing and then marks it hidden; for C:\p\project.json the
        /// folder is C:\p\.local.
        /// </summary>
        public static void EnforceLocalDirectory(this IFileSystemService fileSystem, string projectFilePath)
        {
            var localDirectory = GetLocalDirectory(projectFilePath);
            fileSystem.CreateDirectory(localDirectory);
            fileSystem.SetDirectoryAttributes(localDirectory, FileAttributes.Hidden);
        }

        /// <summary>
        /// Unlike .local, the .project folder is created but not marked hidden.
        /// </summary>
        public static void EnforceDesignDirectory(this IFileSystemService fileSystem, string projectFilePath)
        {
            var localDirectory = Path.Combine(Path.GetDirectoryName(projectFilePath), ".project");
            fileSystem.CreateDirectory(localDirectory);
        }

        public static string GetLocalDirectory(this string projectFilePath)
            => Path.Combine(Path.GetDirectoryName(projectFilePath), ".local");

        /// <summary>
        /// Returns a Task&lt;T&gt; that has already failed, so code that must return a task can
        /// report an error without throwing synchronously; awaiting the task rethrows the
        /// exception.
        /// </summary>
        public static Task<T> ToFaultedTask<T>(this Exception exception)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetException(exception);
            return tcs.Task;
        }
    }
}
