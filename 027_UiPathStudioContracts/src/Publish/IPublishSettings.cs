/*
 * Describes the settings a publish operation reads: package metadata, version and update type,
 * feed, signing certificate, output type, dependencies, and compile or signing switches. The
 * interface is disposable, so whoever creates an instance owns its cleanup.
 * PluginWorkflowConstants holds two string values named for what initiated a workflow.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Signing.Contracts;

namespace UiPath.Studio.Contracts.Publish
{
    public interface IPublishSettings : IPackageTags, IDisposable
    {
        string PackageTitle { get; set; }

        string PackageName { get; set; }

        string PackageDescription { get; set; }

        Uri PackageIconUrl { get; set; }

        ProjectVersion NewVersion { get; } 

        ProjectVersionUpdateType VersionUpdateType { get; set; }

        string PrereleaseSuffix { get; set; } 

        string ReleaseNotes { get; set; }

        int TimeoutInSeconds { get; }

        FeedModel FeedModel { get; set; }

        CertificateInfo CertificateInfo { get; set; }

        PublishOutputType PublishOutputType { get; set; }

        /// <summary>
        /// Whether the code was split into multiple files and published accordingly.
        /// </summary>
        bool SplitOutput { get; set; }

        IEnumerable<Package> PackageDependencies { get; }

        IReadOnlyCollection<string> PlatformAssemblies { get; }

        /// <summary>
        /// Read-only here; its value comes from SetIsCompilationRequired, which takes the target
        /// framework, so callers cannot assign it directly.
        /// </summary>
        bool IsCompilationRequired { get; }

        void SetIsCompilationRequired(TargetFramework targetFramework);

        bool IncludeSources { get; set; }

        bool SeparateRuntimeDependencies { get; set; }

        string Author { get; set; }

        bool UseCompilerV3 { get; set; }

        bool SignAssemblies { get; set; }

        string SignToolPath { get; set; }
    }

    public static class PluginWorkflowConstants
    {
        public const string InitiatedByNotSet = "NotSet";
        public const string InitiatedByExtractAsLibrary = "ExtractAsLibrary";
    }
}
