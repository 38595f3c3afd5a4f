/*
 * Describes one packing job: the project to pack, the file groups that go into the package and
 * where each group lands, and the package metadata (name, tags, description, release notes,
 * author, repository and project links). The core inputs are fixed at construction, while the
 * icon, title, author, dependencies and repository details can still be set afterwards.
 */
using System;
using System.Collections.Generic;
using UiPath.NuGet;

namespace UiPath.Project
{
    /// <summary>
    /// One mapping from source files to a destination inside the package. BasePath and Exclude are
    /// optional and may be null.
    /// </summary>
    public readonly struct NugetFileGroup
    {
        public NugetFileGroup(string? basePath, string source, string destination, IEnumerable<string>? exclude = null)
        {
            BasePath = basePath;
            Source = source;
            Destination = destination;
            Exclude = exclude;
        }

        public string? BasePath { get; }

        public string Source { get; }

        public string Destination { get; }

        public IEnumerable<string>? Exclude { get; }
    }

    public sealed class PackProjectRequest
    {
        public PackProjectRequest(IWorkflowProject project,
                                  IEnumerable<NugetFileGroup> nugetFileGroups,
                                  IEnumerable<string> tags,
                                  string description,
                                  string destinationFolder,
                                  string releaseNotes = null,
                                  string packageName = null,
                                  string author = null,
                                  string repositoryType = null,
                                  string repositoryUrl = null,
                                  string repositoryBranch = null,
                                  string repositoryCommit = null,
                                  string projectUrl = null)
        {
            Project = project;
            // The package name is stripped of characters that a package id may not contain before
            // it is stored.
            PackageName = PackageIdUtilities.ReplaceDisallowedCharacters(packageName);
            NugetFileGroups = nugetFileGroups;
            Tags = tags;
            DestinationFolder = destinationFolder;
            ReleaseNotes = releaseNotes;
            Description = description;
            // Dependencies are read from the project at construction, so project must not be null
            // here; a caller can still replace them later through the setter.
            PackageDependencies = project.Dependencies;
            Author = author;
            RepositoryType = repositoryType;
            RepositoryUrl = repositoryUrl;
            RepositoryBranch = repositoryBranch;
            RepositoryCommit = repositoryCommit;
            ProjectUrl = projectUrl;
        }

        public IEnumerable<Package> PackageDependencies { get; set; }

        public Uri PackageIconUrl { get; set; }

        /// <summary>
        /// PackageName has no setter, so the cleaned name cannot be overwritten after construction.
        /// </summary>
        public string PackageName { get; }

        public string PackageTitle { get; set; }

        public string RepositoryType { get; set; }

        public string RepositoryUrl { get; set; }

        public string RepositoryBranch { get; set; }

        public string RepositoryCommit { get; set; }

        public string ProjectUrl { get; set; }
        public IWorkflowProject Project { get; }
        public IEnumerable<NugetFileGroup> NugetFileGroups { get; }
        public string Description { get; }
        public string ReleaseNotes { get; }
        public IEnumerable<string> Tags { get; }
        public string DestinationFolder { get; }

        public string Author { get; set; }
    }
}
