/*
 * Describes one package version: display metadata, dependency ranges, target framework data and a
 * way to load a fuller package. The interface is comparable against other package infos.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.PackageExplorer.Core.Models.Interfaces
{
    public interface IPackageInfo : IComparable<IPackageInfo>
    {
        string Id { get; }

        string Title { get; }

        string Description { get; }

        string Version { get; }

        bool IsPrerelease { get; }

        string Author { get; }

        string Owner { get; }

        string Tags { get; }

        long? DownloadCount { get; }

        Uri IconUrl { get; }

        Uri LicenseUrl { get; }

        bool RequireLicenseAcceptance { get; }

        Uri ProjectUrl { get; }

        DateTime? PublishedDate { get; }

        IReadOnlyCollection<IPackageDependencyInfo> Dependencies { get; }

        /// <summary>
        /// Versions is the only settable member.
        /// </summary>
        IEnumerable<string> Versions { get; set; }

        bool IsTargetFrameworkCompatible { get; }

        TargetFramework? TargetFramework { get; }

        /// <summary>
        /// This is a function rather than a value; calling it with a token returns a task yielding
        /// a more detailed IPackageInfo.
        /// </summary>
        Func<CancellationToken, Task<IPackageInfo>> GetDetailedPackage { get; }

        /// <returns>
        /// NULL if no strict enforcement required.
        /// </returns>
        bool? CheckTargetFrameworkCompatibility(TargetFramework targetFramework);
    }
}
