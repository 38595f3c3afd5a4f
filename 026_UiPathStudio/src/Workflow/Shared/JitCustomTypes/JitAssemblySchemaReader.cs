/*
 * Lists the file paths of the custom type assemblies a project expects, based on a schema JSON
 * file under .project. Only the assembly names are read, through small private records that mirror
 * just the needed part of the schema. The assemblies' folder is named after a bundle hash taken
 * from the workflow state reader when available. Otherwise the hash is computed from the sorted
 * assembly names.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Studio.Workflow.Shared.JitCustomTypes.Utils;

namespace UiPath.Studio.Workflow.Shared.JitCustomTypes
{
    public class JitAssemblySchemaReader : IJitAssemblySchemaReader
    {
        private static readonly string JitAssemblySchemaFileName = "JitCustomTypesSchema.json";
        private readonly IFileSystem _fileSystem;
        private readonly IJitAssemblyWorkflowStateReader _jitAssemblyWorkflowStateReader;

        public JitAssemblySchemaReader(IFileSystem fileSystem, IJitAssemblyWorkflowStateReader jitAssemblyWorkflowStateSerializer)
        {
            _fileSystem = fileSystem;
            _jitAssemblyWorkflowStateReader = jitAssemblyWorkflowStateSerializer;
        }

        /// <summary>
        /// Returns nothing when the schema file is missing, parses to null, or lists no compiler
        /// commands. Otherwise it returns one path per command, in schema order. The result is a
        /// deferred Select, so paths are built when enumerated.
        /// </summary>
        public IEnumerable<string> GetAssemblyPathsFromSchema(string? projectDirectory)
        {
            var jitAssemblySchemaLightPath = JitAssemblyUtils.GetJitResourceVersionedPath(projectDirectory, JitAssemblySchemaFileName);
            if (!_fileSystem.File.Exists(jitAssemblySchemaLightPath))
            {
                return Enumerable.Empty<string>();
            }

            var jitAssemblySchemaLight = JsonConvert.DeserializeObject<JitAssemblySchemaLight>(_fileSystem.File.ReadAllText(jitAssemblySchemaLightPath));
            // True only when the command list is non-null and has at least one item.
            var isAssemblyCommandsListNotEmpty = jitAssemblySchemaLight?.JitAssemblyCompilerCommands?.Any() == true;
            if (jitAssemblySchemaLight == null || !isAssemblyCommandsListNotEmpty)
            {
                return Enumerable.Empty<string>();
            }

            var bundleHash = _jitAssemblyWorkflowStateReader.GetWorkflowStateBundleHashFromDisk(projectDirectory);
            // Fallback hash. For example, names "B" and "A" are sorted and joined as "A;B" before
            // hashing, so the folder does not depend on schema order.
            bundleHash ??= JitAssemblyUtils.GetSignature(jitAssemblySchemaLight.JitAssemblyCompilerCommands.Select(command => command.EntityAssemblyKey.AssemblyName));

            // Folder is projectDirectory/.local/.customtypes/EntitiesBundle_<hash>, and each
            // assembly path is <folder>/<AssemblyName>.dll.
            var destinationFolder = JitAssemblyUtils.GetJitResourcePath(projectDirectory, JitAssemblyUtils.GetDirectoryName(bundleHash));
            return jitAssemblySchemaLight.JitAssemblyCompilerCommands
                .Select(command => _fileSystem.Path.Combine(destinationFolder, command.EntityAssemblyKey.AssemblyName + ".dll"));
        }

        /// <summary>
        /// Newtonsoft ignores schema properties these records do not declare, so only the command
        /// list and assembly names are read.
        /// </summary>
        private sealed record JitAssemblySchemaLight
        {
            public IReadOnlyCollection<JitAssemblyCompilerCommandLight> JitAssemblyCompilerCommands { get; set; }
        }

        private sealed record JitAssemblyCompilerCommandLight
        {
            public EntityAssemblyKeyLight EntityAssemblyKey { get; set; }
        }

        public sealed record EntityAssemblyKeyLight
        {
            public string AssemblyName { get; set; }
        }
    }
}
