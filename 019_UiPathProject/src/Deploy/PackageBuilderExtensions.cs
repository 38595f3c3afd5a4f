/*
 * Each With method changes the NuGet PackageBuilder in place and returns that same instance, so a
 * whole package description chains into one expression. The repository setters share one private
 * helper. It creates the repository metadata only when a non-blank value arrives, so that value,
 * branch and commit settings accumulate on one object. Save ends the chain by writing the builder,
 * as it stands, to a file. The With calls can come in any order, but each list setter appends, so
 * calling one twice adds twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Versioning;
using UiPath.NuGet;

namespace UiPath.Project.Deploy
{
    /// <summary>
    /// Fills a <see cref="PackageBuilder"/> step by step; a value that is not given leaves the
    /// builder as it is.
    /// </summary>
    internal static class PackageBuilderExtensions
    {
        /// <summary>
        /// The id is assigned as passed, with no blank check, unlike WithAuthor.
        /// </summary>
        public static PackageBuilder WithId(this PackageBuilder builder, string id)
        {
            builder.Id = id;
            return builder;
        }

        public static PackageBuilder WithTitle(this PackageBuilder builder, string title)
        {
            builder.Title = title;
            return builder;
        }

        public static PackageBuilder WithVersion(this PackageBuilder builder, NuGetVersion version)
        {
            builder.Version = version;
            return builder;
        }

        /// <summary>
        /// Each call appends one author, and a null, empty or whitespace name is skipped. Calling
        /// this with "A" and then "B" yields two authors.
        /// </summary>
        public static PackageBuilder WithAuthor(this PackageBuilder builder, string author)
        {
            if (!string.IsNullOrWhiteSpace(author))
            {
                builder.Authors.Add(author);
            }
            return builder;
        }

        public static PackageBuilder WithDescription(this PackageBuilder builder, string description)
        {
            builder.Description = description;
            return builder;
        }

        public static PackageBuilder WithReleaseNotes(this PackageBuilder builder, string releaseNotes)
        {
            builder.ReleaseNotes = releaseNotes;
            return builder;
        }

        public static PackageBuilder WithTags(this PackageBuilder builder, IEnumerable<string> tags)
        {
            // Blank tags are dropped and the rest are appended to any tags already present. A null
            // sequence throws from Where.
            builder.Tags.AddRange(tags.Where(t => !string.IsNullOrWhiteSpace(t)));
            return builder;
        }

        public static PackageBuilder WithDependencies(this PackageBuilder builder, IEnumerable<Package> dependencies, NuGetFramework framework)
        {
            // Each version string is parsed as a NuGet version range. "1.2.0" means 1.2.0 or
            // higher, "[1.2.0]" means exactly that version, and an unparsable string throws. A
            // null list becomes an empty one.
            var packages = (dependencies ?? Enumerable.Empty<Package>())
                .Select(d => new PackageDependency(d.Id, VersionRange.Parse(d.Version)))
                .ToList();
            // Each call adds another group for the given framework, even when it holds no
            // dependencies.
            builder.DependencyGroups.Add(new PackageDependencyGroup(framework, packages));
            return builder;
        }

        public static PackageBuilder WithIconUrl(this PackageBuilder builder, Uri iconUrl)
        {
            builder.IconUrl = iconUrl;
            return builder;
        }

        public static PackageBuilder WithTargetFrameworks(this PackageBuilder builder, IEnumerable<NuGetFramework> frameworks)
        {
            // Appends to any frameworks already listed instead of replacing them.
            builder.TargetFrameworks.AddRange(frameworks);
            return builder;
        }

        /// <summary>
        /// The four repository setters differ only in the field their lambda writes. A blank value
        /// leaves Repository untouched and does not create it.
        /// </summary>
        public static PackageBuilder WithRepositoryType(this PackageBuilder builder, string type) =>
            WithRepository(builder, r => r.Type = type, type);

        public static PackageBuilder WithRepositoryUrl(this PackageBuilder builder, string url) =>
            WithRepository(builder, r => r.Url = url, url);

        public static PackageBuilder WithRepositoryBranch(this PackageBuilder builder, string branch) =>
            WithRepository(builder, r => r.Branch = branch, branch);

        public static PackageBuilder WithRepositoryCommit(this PackageBuilder builder, string commit) =>
            WithRepository(builder, r => r.Commit = commit, commit);

        public static PackageBuilder WithProjectUrl(this PackageBuilder builder, string projectUrl)
        {
            if (!string.IsNullOrWhiteSpace(projectUrl))
            {
                // A non-blank value must be an absolute URI, or the Uri constructor throws
                // UriFormatException.
                builder.ProjectUrl = new Uri(projectUrl);
            }
            return builder;
        }

        /// <summary>Adds the files under <paramref name="basePath"/> that match <paramref name="source"/>, minus <paramref name="exclude"/>, at <paramref name="destination"/>.</summary>
        public static PackageBuilder WithFiles(this PackageBuilder builder, string basePath, string source, string destination, string exclude = null)
        {
            // Only the destination gets a default. The base path and source pass through
            // unchanged, and exclude may stay null.
            builder.AddFiles(basePath, source, destination ?? string.Empty, exclude);
            return builder;
        }

        /// <summary>Writes the package to <paramref name="path"/>, creating its folder.</summary>
        public static void Save(this PackageBuilder builder, string path)
        {
            // GetFullPath first makes a bare name such as "pkg.nupkg" absolute against the current
            // directory, so GetDirectoryName does not return an empty string here. CreateDirectory
            // does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            // File.Create overwrites any existing file. The using declaration disposes the stream
            // when the method ends, after the builder has written to it.
            using var stream = File.Create(path);
            // This calls PackageBuilder's own Save(Stream), not this extension again, because
            // instance methods take precedence over extension methods.
            builder.Save(stream);
        }

        private static PackageBuilder WithRepository(PackageBuilder builder, Action<RepositoryMetadata> set, string value)
        {
            // The value is passed in only for this blank check; the set delegate does the actual
            // assignment.
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Repository is created lazily, so it stays null when no repository value is
                // given. Later setters reuse the same instance.
                builder.Repository ??= new RepositoryMetadata();
                set(builder.Repository);
            }
            return builder;
        }
    }
}
