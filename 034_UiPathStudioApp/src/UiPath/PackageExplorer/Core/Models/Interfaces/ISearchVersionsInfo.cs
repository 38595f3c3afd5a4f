/*
 * Arguments for searching a package's versions: feed, package id, prerelease flag and optional
 * framework.
 */
using UiPath.Studio.App.PackageExplorer;
using UiPath.Shared;

namespace UiPath.PackageExplorer.Core.Models.Interfaces
{
    public interface ISearchVersionsInfo
    {
        IFeedCore Feed { get; }

        string PackageId { get; }

        bool IsPrereleaseIncluded { get; }

        TargetFramework? TargetFramework { get; }
    }
}
