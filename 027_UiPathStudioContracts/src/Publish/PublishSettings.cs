using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Signing.Contracts;

namespace UiPath.Studio.Contracts.Publish
{
    /// <summary>
    /// Exposes settings configured via the Publish View.
    /// Note, some of the behavior was changed in order to make this class work properly in the current design:
    /// 1. there is only one instance of this property that is shared between multiple views and associated view models
    /// 2. some view models need to force the view model to evaluate if a compilation is needed. Instead it was suggested to leave this as it is for a second so that the package can start getting built in the meantime.
    /// =>
    /// - we made a copy of FeedModel here
    /// - added a method that computes if compilation is needed.
    /// </summary>
    public class PublishSettings : IPublishSettings, IPackageTags, IDisposable
    {
        private bool _needsCompilation;

        public PublishSettings()
        {
        }

        // [HACK] may not be good location for this but needed for API-based publish workflow
        // This is meant to reduce the scope of the change since the publish mechanism is shared between the UI and API.
        // Ideally, this will be used only in the API-based publish workflow and the UI properties will be properly initialized in the UI.
        public PublishSettings(int timeout)
        {
            TimeoutInSeconds = timeout;
        }

        public void Update(IPublishSettings newSettings)
        {
            if (newSettings == null)
            {
                return;
            }

            TimeoutInSeconds = newSettings.TimeoutInSeconds;
            _needsCompilation = newSettings.IsCompilationRequired;

            // [workaround] when converted to PublishSettings, the ReleaseNotes is not copied.
            // this would fat fingered release notes to be overwritten in the publish dialog when switching feeds
            if (!string.IsNullOrEmpty(newSettings.ReleaseNotes))
                ReleaseNotes = newSettings.ReleaseNotes;

            if (newSettings.NewVersion != null)
                NewVersion = newSettings.NewVersion;

            if (newSettings.FeedModel != null)
                FeedModel = newSettings.FeedModel;

            if (newSettings.CertificateInfo != null)
                CertificateInfo = newSettings.CertificateInfo;

            SignAssemblies = newSettings.SignAssemblies;
            SignToolPath = newSettings.SignToolPath;

            if (newSettings.PackageIconUrl != null)
                PackageIconUrl = newSettings.PackageIconUrl;
            
            if (newSettings.PublishOutputType != PublishOutputType.None)
                PublishOutputType = newSettings.PublishOutputType;

            if (!(newSettings is PublishSettings xSettings))
                return;

            IncludeAllPredefinedFeedModels = xSettings.IncludeAllPredefinedFeedModels;
            AllowLocalFeed = xSettings.AllowLocalFeed;
            AllowCustomFeed = xSettings.AllowCustomFeed;
            AllowedTargets = xSettings.AllowedTargets?.ToArray();
            DisablePackageIdEdit = xSettings.DisablePackageIdEdit;
            DisablePackageVersionEdit = xSettings.DisablePackageVersionEdit;
            RepositoryType = xSettings.RepositoryType;
            RepositoryUrl = xSettings.RepositoryUrl;
            RepositoryBranch = xSettings.RepositoryBranch;
            RepositoryCommit = xSettings.RepositoryCommit;
            ProjectUrl = xSettings.ProjectUrl;
        }

        /// <summary>
        /// This method must always be called when OutputType and TargetFramework are changed
        /// It is calculated here since the ViewModels cannot know all this information at the same time
        /// </summary>
        public void SetIsCompilationRequired(TargetFramework targetFramework)
        {
            _needsCompilation = false;
            if ((PublishOutputType == PublishOutputType.Library)
                || (PublishOutputType == PublishOutputType.Process && targetFramework != TargetFramework.Legacy)
                || (PublishOutputType == PublishOutputType.Tests && targetFramework != TargetFramework.Legacy))
                _needsCompilation = true;
        }

        public string PackageDescription { get; set; }
        public Uri PackageIconUrl { get; set; }
        public string PackageName { get; set; }
        public string PackageTitle { get; set; }
        public string ReleaseNotes { get; set; }
        public CertificateInfo CertificateInfo { get; set; } = new CertificateInfo();
        public ProjectVersion CurrentVersion { get; set; }
        public ProjectVersion NewVersion { get; set; }
        public ProjectVersionUpdateType VersionUpdateType { get; set; }
        public string PrereleaseSuffix { get; set; }
        public int TimeoutInSeconds { get; set; }
        public FeedModel FeedModel { get; set; }
        public bool IncludeAllPredefinedFeedModels { get; set; }
        public string RepositoryType { get; set; }
        public string RepositoryUrl { get; set; }
        public string RepositoryBranch { get; set; }
        public string RepositoryCommit { get; set; }
        public string ProjectUrl { get; set; }
        public bool AllowCustomFeed { get; set; } = true;
        public bool AllowLocalFeed { get; set; } = true;

        public IList<PublishTarget> AllowedTargets { get; set; }
        public IReadOnlyCollection<FeedModel> PredefinedFeedModels { get; set; }

        public bool IncludeSources { get; set; } = true;
        public bool SeparateRuntimeDependencies { get; set; } = true;

        public bool SignAssemblies { get; set; }
        public string SignToolPath { get; set; }
        public PublishOutputType PublishOutputType { get; set; }
        public bool SplitOutput { get; set; }
        public IEnumerable<Package> PackageDependencies { get; set;}
        public IReadOnlyCollection<string> PlatformAssemblies { get; set; }

        public bool IsCompilationRequired => _needsCompilation;

        protected virtual void Dispose(bool disposing)
        {
            CertificateInfo?.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public string Author { get; set; }
        public bool UseCompilerV3 { get; set; }
        public bool DisablePackageIdEdit { get; set; }
        public bool DisablePackageVersionEdit { get; set; }
        public List<string> Tags { get; set; } = new List<string>();

        public void AddTag(string tag)
        {
            if(string.IsNullOrEmpty(tag)) return;
            if(Tags.Contains(tag)) return;
            Tags.Add(tag);
        }
    }
}
