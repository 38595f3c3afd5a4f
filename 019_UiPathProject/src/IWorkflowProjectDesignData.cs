using System.Collections.Generic;
using UiPath.Project.ProjectData;

namespace UiPath.Project
{
    public interface IWorkflowProjectDesignData
    {
        string FilePath { get; }

        string ToJson();

        IReadOnlyCollection<ProjectTag> Tags { get; }

        /// <summary>
        /// list of connector keys that the feed i.e., activity search feed will be limited to.
        /// If null, the fed will includes activities from all indexed nupkgs
        /// </summary>
        IEnumerable<string> ConnectorKeys { get; set; }

        /// <summary>
        /// Indicates if only NonProd activities should be shown in the feed used to search activities
        /// </summary>
        bool? IsNonProd { get; set; }

        /// <summary>
        /// Indicates if only NonDev activities should be shown in the feed used to search activities
        /// </summary>
        bool? IsNonDev { get; set; }

        /// <summary>
        /// Extract runtime dependencies in publish folder
        /// </summary>
        bool SeparateRuntimeDependencies { get; set; }
        
        /// <summary>
        /// Includes project source files in publish folder
        /// </summary>
        bool IncludeSources { get; set; }

        void SetTags(IEnumerable<ProjectTag> tags);
    }
}
