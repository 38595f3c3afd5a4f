using System.Collections.Generic;
using System.Linq;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.ProjectPackager.Publish.Models
{
    /// <summary>
    /// Publish settings specific to a project package, on top of the base settings.
    /// </summary>
    public class ProjectPublishSettings : PublishSettings
    {
        public List<string> Tags { get; set; } = new List<string>();

        /// <summary>
        /// Defaults to true, so the source project factory tag is used unless turned off.
        /// </summary>
        public bool UseSourceProjectFactoryTag { get; set; } = true;

        public ProjectPublishSettings() : base()
        {
        }
        public ProjectPublishSettings(int timeout) : base(timeout)
        {
        }

        public IReadOnlyCollection<ProjectPackage> AllPackages { get; set; }

        public IReadOnlyCollection<IProjectItem> AllProjectItems { get; set; }

        public bool HasResourceFiles { get; set; }

        public bool IncludeOriginalXaml { get; set; }

        public bool CompileExpressions { get; set; }

        /// <summary>
        /// What started the publish (<see cref="PluginWorkflowConstants"/>: not set, or extracting a library).
        /// </summary>
        public string InitiatedBy { get; set; } = PluginWorkflowConstants.InitiatedByNotSet;

        /// <summary>
        /// Adds a tag at most once; null, empty and duplicate tags are ignored, and the match is
        /// case-sensitive.
        /// </summary>
        internal void AddTag(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }

            if (Tags.Contains(tag))
            {
                return;
            }
            Tags.Add(tag);
        }

        public string ActivitiesRootCategory { get; set; }

        public List<NugetFileGroup> NugetFileGroups { get; set; }

        /// <summary>
        /// The file groups of the runtime package, where the project's runtime dependencies go in a package of their own.
        /// </summary>
        public List<NugetFileGroup> NugetFileGroupsRuntime { get; set; }

        public object ObjectPublisher { get; set; }

        /// <summary>The folder of files that replace the project's own in a template package (set when the publish is confirmed).</summary>
        public string UpdatedFilesFolder { get; set; }

        /// <summary>The directory of the project a library is extracted from (<see cref="InitiatedBy"/> "ExtractAsLibrary").</summary>
        public string OriginalProjectDirectoryPath { get; set; }

        /// <summary>Whether the publish runs 'Remove Unused Dependencies' (where the profile flag allows it).</summary>
        public bool RemoveUnusedDependencies { get; set; }

        /// <summary>
        /// Content the package takes besides the project's files, for example an
        /// <see cref="ExistingPackageAdditionalContent"/> whose files a template package merges in.
        /// </summary>
        public List<object> AdditionalContent { get; set; } = new();
    }
}
