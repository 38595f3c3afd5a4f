using System;
using System.Linq;
using NuGet.Versioning;
using UiPath.Shared.Extensions;
using UiPath.Studio.Shared.MVVM;

namespace UiPath.Project
{
    /// <summary>
    /// Version manipulation helpers
    /// </summary>
    public sealed class ProjectVersion
    {
        private const string defaultRelease = "alpha";
        private const string delimiter = ".";

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProjectVersion() : this(new Version("1.0.0"))
        {
        }

        /// <summary>
        /// Version constructor
        /// </summary>
        /// <param name="version">NuGetVersion</param>
        private ProjectVersion(SemanticVersion version)
        {
            NuGetVersion = new NuGetVersion(version.Major, version.Minor, version.Patch, version.Release, version.Metadata);
        }

        /// <summary>
        /// Old version constructor
        /// </summary>
        /// <param name="version">Legacy .NET version</param>
        private ProjectVersion(Version version)
        {
            NuGetVersion = new NuGetVersion(version);
        }

        /// <summary>
        /// Parse release string into release suffix and release suffix version
        /// </summary>
        /// <param name="release">Release string</param>
        /// <param name="suffix">Release suffix</param>
        /// <param name="suffixVersion">Release suffix version</param>
        private static void GetReleaseSuffix(string release, out string suffix, out int suffixVersion)
        {
            var versions = release.Split(new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries).ToList();

            suffixVersion = 0;
            if (versions.Count > 0 && int.TryParse(versions.Last(), out suffixVersion))
            {
                versions.RemoveLast();
            }

            suffix = versions.Count == 1
                ? versions.First()
                : string.Empty;
        }

        /// <summary>
        /// Compute the required prerelease for the NuGetVersion depending on the project version update type and prerelease suffix
        /// </summary>
        /// <param name="version">NuGetVersion for which the prerelease is identified</param>
        /// <param name="versionUpdateType">Project version update type</param>
        /// <param name="prereleaseSuffix">Prerelease suffix for which the prerelease release is identified</param>
        /// <param name="release">Prerelease release</param>
        /// <returns>Returns false if version should not have a prerelease</returns>
        private static bool TryGetPreRelease(NuGetVersion version, ProjectVersionUpdateType versionUpdateType, string prereleaseSuffix, out string release)
        {
            release = null;

            if (versionUpdateType == ProjectVersionUpdateType.ForceRelease
                || (versionUpdateType == ProjectVersionUpdateType.IncrementOnly && !version.IsPrerelease))
            {
                return false;
            }
            else if (versionUpdateType == ProjectVersionUpdateType.ForcePrerelease)
            {
                var releaseSuffix = prereleaseSuffix ?? defaultRelease;

                GetReleaseSuffix(version.Release ?? string.Empty, out var suffix, out var suffixVersion);

                if (version.IsPrerelease
                    && suffix.Split(new char[]{ '-' }).Last() == releaseSuffix)
                {
                    release = $"{suffix}.{suffixVersion + 1}";
                }
                else
                {
                    release = releaseSuffix;
                }
            }
            else
            {
                // advance the prerelease version
                var prereleaseVersion = 1;

                var prereleaseVersions = version.Release.Split(new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (int.TryParse(prereleaseVersions.LastOrDefault(), out var lastPrereleaseVersion))
                {
                    prereleaseVersion = lastPrereleaseVersion + 1;
                    prereleaseVersions.RemoveLast();
                }

                prereleaseVersions.Add(prereleaseVersion.ToString());

                release = string.Join(delimiter, prereleaseVersions);
            }

            return true;
        }

        /// <summary>
        /// Underlying NuGetVersion
        /// </summary>
        public NuGetVersion NuGetVersion { get; }

        /// <summary>
        /// Convert a System.Version to a ProjectVersion
        /// </summary>
        /// <param name="d">System.Version to be converted</param>
        public static implicit operator ProjectVersion(Version d)
        {
            return new ProjectVersion(d);
        }

        /// <summary>
        /// Convert ProjectVersion to normalized string
        /// </summary>
        /// <returns>A string representation of the ProjectVersion</returns>
        public override string ToString()
        {
            if (!NuGetVersion.IsSemVer2)
            {
                return NuGetVersion.ToString();
            }

            return NuGetVersion.ToNormalizedString();
        }

        public string ToFileVersionInfoString()
        {
            return new Version(NuGetVersion.Major >= ushort.MaxValue ? 0 : NuGetVersion.Major,
                               NuGetVersion.Minor >= ushort.MaxValue ? 0 : NuGetVersion.Minor,
                               NuGetVersion.Patch >= ushort.MaxValue ? 0 : NuGetVersion.Patch,
                               NuGetVersion.Revision >= ushort.MaxValue ? 0 : NuGetVersion.Revision).ToString();
        }

        /// <summary>
        /// Get next version depending on the version mode
        /// </summary>
        /// <param name="current">Current version</param>
        /// <param name="versionMode">Mode used whe numbering the version</param>
        /// <param name="versionUpdateType">Update mode used when numbering the version</param>
        /// <param name="prereleaseSuffix">Prerelease suffix which controls the versioning of the prerelease section</param>
        public static ProjectVersion NextVersion(ProjectVersion current, ProjectVersionMode versionMode = ProjectVersionMode.Legacy, ProjectVersionUpdateType versionUpdateType = ProjectVersionUpdateType.IncrementOnly, string prereleaseSuffix = null)
        {
            switch (versionMode)
            {
                case ProjectVersionMode.Legacy:
                {
                    //days since the January 1, 2000
                    var revision = (ushort) (DateTime.Now - new DateTime(2000, 1, 1)).TotalDays;
                    var build = (ushort) (DateTime.Now.TimeOfDay.TotalSeconds / 2);

                    return new ProjectVersion(new Version(current.NuGetVersion.Major,
                                                          current.NuGetVersion.Minor,
                                                          revision, //days since the January 1, 2000
                                                          build //seconds/2 since 00:00:00
                                                          ));
                }
                case ProjectVersionMode.SemanticWithTimestamp:
                {
                    //The revision substitution comes from https://github.com/dotnet/sourcelink/blob/014f5f85db519c0a818de1ba835577aff3454f47/docs/Users.md#managed-6
                    //  Use deterministic start date for repeatable builds
                    //  Up to 2079 we will count seconds since the start date, after that it will be one.

                    var version = current.NuGetVersion;

                    var revision = 1;
                    var time = new DateTime(2019, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
                    var now = DateTime.UtcNow;
                    if (now.Year - time.Year <= 60)
                    {
                        revision = (int)(now - time).TotalSeconds;
                    }

                    if (TryGetPreRelease(version, versionUpdateType, prereleaseSuffix, out var prerelease))
                    {
                        return new ProjectVersion(new SemanticVersion(version.Major,
                                                                      version.Minor,
                                                                      revision,
                                                                      prerelease));
                    }
                    else
                    {
                        return new ProjectVersion(new SemanticVersion(version.Major,
                                                                      version.Minor,
                                                                      revision));
                    }
                }
                default:
                {
                    var version = current.NuGetVersion;

                    var patch = version.IsPrerelease
                        ? version.Patch
                        : version.Patch + 1;

                    if (TryGetPreRelease(version, versionUpdateType, prereleaseSuffix, out var prerelease))
                    {
                        return new ProjectVersion(new SemanticVersion(version.Major,
                                                                      version.Minor,
                                                                      patch,
                                                                      prerelease));
                    }
                    else
                    {
                        return new ProjectVersion(new SemanticVersion(version.Major,
                                                                      version.Minor,
                                                                      patch));
                    }
                }
            }
        }

        /// <summary>
        /// Modify the current version to be that of a prerelease or of a release
        /// </summary>
        /// <param name="version">Project version to be modified</param>
        /// <param name="isPrerelease">Desired IsPrerelease</param>
        /// <param name="oldVersion">Project with the prerelease suffix to be used whether the version is modified into a prerelease</param>
        /// <returns>Modifies version or returns itself</returns>
        public static ProjectVersion SetIsPrerelease(ProjectVersion version, bool isPrerelease, ProjectVersion oldVersion = null)
        {
            var semanticVersion = version.NuGetVersion;

            if (isPrerelease && !version.NuGetVersion.IsPrerelease)
            {
                return oldVersion is not null && oldVersion.NuGetVersion?.IsPrerelease == true
                    ? new ProjectVersion(new SemanticVersion(semanticVersion.Major, semanticVersion.Minor, semanticVersion.Patch, oldVersion.NuGetVersion.Release))
                    : new ProjectVersion(new SemanticVersion(semanticVersion.Major, semanticVersion.Minor, semanticVersion.Patch, defaultRelease));
            }
            else if (!isPrerelease && version.NuGetVersion.IsPrerelease)
            {
                return oldVersion is not null && oldVersion.NuGetVersion?.IsLegacyVersion == true
                    ? new ProjectVersion(new Version(semanticVersion.Major, semanticVersion.Minor, semanticVersion.Patch, oldVersion.NuGetVersion.Revision))
                    : new ProjectVersion(new SemanticVersion(semanticVersion.Major, semanticVersion.Minor, semanticVersion.Patch));
            }

            return version;
        }

        /// <summary>
        /// Determine whether the Project Version is a prerelease
        /// </summary>
        public bool IsPrerelease => NuGetVersion.IsPrerelease;

        /// <summary>
        /// Get the version mode of this version
        /// </summary>
        public ProjectVersionMode GetVersionMode()
        {
            return NuGetVersion.IsLegacyVersion ? ProjectVersionMode.Legacy : ProjectVersionMode.Semantic;
        }

        public static bool TryParse(string newVersion, out ProjectVersion version)
        {
            version = null;
            if (SemanticVersion.TryParse(newVersion, out var semanticVersion))
            {
                version = new ProjectVersion(semanticVersion);
                return true;
            }

            if (System.Version.TryParse(newVersion, out var parsedLegacyVersion))
            {
                if (parsedLegacyVersion.Revision == -1)
                {
                    var build = parsedLegacyVersion.Build == -1 ? 0 : parsedLegacyVersion.Build;

                    semanticVersion = new SemanticVersion(parsedLegacyVersion.Major, parsedLegacyVersion.Minor, build);

                    version = new ProjectVersion(semanticVersion);
                    return true;
                }

                version = new ProjectVersion(parsedLegacyVersion);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compare this with another object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>True if this and object are equal</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ProjectVersion);
        }

        /// <summary>
        /// Compare this with another object
        /// </summary>
        /// <param name="other"></param>
        /// <returns>True if this and other are equal</returns>
        public bool Equals(ProjectVersion other)
        {
            if (other == null)
            {
                return false;
            }

            return NuGetVersion.Equals(other.NuGetVersion);
        }

        /// <summary>
        /// Use NuGetVersion to generate the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            return NuGetVersion.GetHashCode();
        }

        public static bool operator >(ProjectVersion a, ProjectVersion b)
        {
            if (a.Equals(b))
            {
                return false;
            }

            return a.NuGetVersion > b.NuGetVersion;
        }

        public static bool operator >=(ProjectVersion a, ProjectVersion b)
        {
            if (a.Equals(b))
            {
                return true;
            }

            return a.NuGetVersion > b.NuGetVersion;
        }

        public static bool operator <(ProjectVersion a, ProjectVersion b)
        {
            if (a.Equals(b))
            {
                return false;
            }

            return a.NuGetVersion < b.NuGetVersion;
        }

        public static bool operator <=(ProjectVersion a, ProjectVersion b)
        {
            if (a.Equals(b))
            {
                return true;
            }

            return a.NuGetVersion < b.NuGetVersion;
        }
    }
}
