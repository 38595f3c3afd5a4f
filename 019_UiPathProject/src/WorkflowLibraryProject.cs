/*
 * A library flavour of the workflow project that adds .xaml files and generated web service
 * artifacts to the base exclusion patterns, and tags its package as a library.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Workflow.Shared;
using UiPath.Studio.Workflow.Shared.Project.Services;

namespace UiPath.Project {
    /// <summary>
    /// Serialized version of the .xaml file project.
    /// </summary>
    public sealed class WorkflowLibraryProject : WorkflowProject, IWorkflowLibraryProject {
        /// <summary>
        /// Creates a new instance of WorkflowLibraryProject
        /// </summary>
        [JsonConstructor]
        internal WorkflowLibraryProject() {
            // Concat builds a new array, so the shared static DefaultExcludedFiles stays unchanged
            // for other projects.
            ExcludedFiles = DefaultExcludedFiles.Concat(
                new[] {
                    @"**.xaml", 
                    @"Services\**.wsdl",
                    @"Services\**.json",
                    @"Services\**.cs",
                    @"Services\**.pdb"
                }).ToArray();
        }

        /// <summary>
        /// Overrides the base tag set, so each instance starts with its own set containing
        /// "Library".
        /// </summary>
        public override ISet<string> PackageTags { get; } = new HashSet<string>{"Library"};
    }
}
