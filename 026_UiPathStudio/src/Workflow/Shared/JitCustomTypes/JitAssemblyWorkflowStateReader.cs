/*
 * Reads the bundle hash recorded in the JitCustomTypes.json workflow state file under a project's
 * .project folder. It uses System.Text.Json with camel-case naming, so a "bundleHash" property
 * fills BundleHash.
 */
using System.IO.Abstractions;
using System.Text.Json;
using UiPath.Studio.Workflow.Shared.JitCustomTypes.Utils;


namespace UiPath.Studio.Workflow.Shared.JitCustomTypes
{
    public class JitAssemblyWorkflowStateReader : IJitAssemblyWorkflowStateReader
    {
        private static readonly string WorkflowStateFileName = "JitCustomTypes.json";
        private static readonly JsonSerializerOptions StateSerializationOptions = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        private readonly IFileSystem _fileSystem;

        public JitAssemblyWorkflowStateReader(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Returns null when the file is absent or lacks the property. Any exception is also
        /// swallowed and gives null. The schema reader treats null as a signal to compute the hash
        /// from assembly names instead.
        /// </summary>
        public string? GetWorkflowStateBundleHashFromDisk(string? projectDirectory)
        {
            try
            {
                var workflowStatePath = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, WorkflowStateFileName);
                if (!_fileSystem.File.Exists(workflowStatePath))
                {
                    return null;
                }

                return JsonSerializer.Deserialize<WorkflowStateLight>(_fileSystem.File.ReadAllText(workflowStatePath), StateSerializationOptions).BundleHash;
            }
            catch
            {
                return null;
            }
        }

        private sealed record WorkflowStateLight
        {
            public string? BundleHash { get; set; }
        }
    }
}
