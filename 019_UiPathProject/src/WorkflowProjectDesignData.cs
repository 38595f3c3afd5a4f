/*
 * Carries per-project design settings kept in design.json: packaging flags that default to true,
 * tags, environment flags and connector keys. It round-trips through JsonDesignDataParser.
 * FilePath is left out of the JSON and is set by the repository.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UiPath.Project.ProjectData;
using UiPath.Shared;

namespace UiPath.Project
{
    public sealed class WorkflowProjectDesignData : IWorkflowProjectDesignData
    {
        public bool SeparateRuntimeDependencies { get; set; } = true;

        public bool IncludeSources { get; set; } = true;

        /// <summary>
        /// Deserialization goes through this constructor; an absent tags value becomes an empty
        /// array, and ConnectorKeys always starts empty.
        /// </summary>
        [JsonConstructor]
        public WorkflowProjectDesignData(IReadOnlyCollection<ProjectTag> tags = null)
        {
            Tags = tags ?? System.Array.Empty<ProjectTag>();
            ConnectorKeys = System.Array.Empty<string>();
        }

        [JsonIgnore]
        public string FilePath { get; set; }

        public IReadOnlyCollection<ProjectTag> Tags { get; private set; }

        public bool? IsNonDev { get; set; }

        public bool? IsNonProd { get; set; }

        public IEnumerable<string> ConnectorKeys { get; set; }

        public string ToJson() => JsonDesignDataParser.SerializeObject(this);

        public void SetTags(IEnumerable<ProjectTag> tags) => Tags = tags.ToArray();
    }
}
