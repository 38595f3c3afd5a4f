using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.AppInfo
{
    /// <summary>
    /// Class for application related information
    /// </summary>
    public sealed class ApplicationVersionInfo : IApplicationVersionInfo
    {
        public ApplicationVersionInfo()
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
        
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
            this.BuildDate = executingAssembly.GetLastWriteTime();            
            this.CurrentVersion = new Version(fileVersionInfo.FileVersion);
            this.CurrentVersionWithPreReleaseTags = executingAssembly.GetVersionWithPreReleaseTag();                        
            this.Copyright = fileVersionInfo.LegalCopyright;
            this.IsPreRelease = CompareVersions(this.CurrentVersion.ToString(), this.CurrentVersionWithPreReleaseTags);
        }

        public DateTime BuildDate { get; }
        public Version CurrentVersion { get; }
        public string CurrentVersionWithPreReleaseTags { get; }
        public string Copyright { get; }
        public bool IsPreRelease { get; }

        public bool IsInternalBuild => this.CurrentVersionWithPreReleaseTags.Contains("-alpha")
                                    || this.CurrentVersionWithPreReleaseTags.Contains("-beta")
                                    || this.CurrentVersionWithPreReleaseTags.Contains("-dev");

        /// <summary>
        /// Compares version reported by Assembly and reported by FileVersionInfo stored in assembly resources.
        /// Tfs does not always properly update assemblies when setting up the version number.
        /// Thus we need to do some comparison to properly reflect the version used by the user.
        /// </summary>
        private static bool CompareVersions(string currentFileVersion, string versionWithPreReleaseTag)
        {
            //This can happen with UiPath.Office.Activities 3.4.0.0.
            if (Version.TryParse(versionWithPreReleaseTag, out var parsed) && parsed.Revision == -1)
            {
                parsed = new Version(parsed.Major, parsed.Minor, parsed.Build, 0);
                versionWithPreReleaseTag = parsed.ToString();
            }

            return versionWithPreReleaseTag != currentFileVersion;
        }        
    }
}
