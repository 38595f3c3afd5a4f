/*
 * Loads and saves the list of global variable definitions kept as indented JSON at
 * .project/globalVariables.json inside a project. It also derives a content reference from the
 * serialized list. Its protected path and JSON helpers are shared with the file writer subclass.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Shared;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Workflow.Shared.GlobalVariables
{
    public class GlobalVariablesSerializer : IGlobalVariablesSerializer, IGlobalVariablesFileReader
    {
        protected readonly IFileSystem _fileSystem;

        public GlobalVariablesSerializer(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Returns an empty sequence when the file does not exist. Read and parse errors are traced
        /// and then rethrown. A file containing JSON null deserializes to null.
        /// </summary>
        public IEnumerable<GlobalVariableDefinition> LoadGlobalVariables(string projectDirectory)
        {
            try
            {
                var jsonPath = GenerateJsonPath(projectDirectory);

                if (!_fileSystem.File.Exists(jsonPath))
                {
                    return Enumerable.Empty<GlobalVariableDefinition>();
                }

                var fileContent = _fileSystem.File.ReadAllText(jsonPath);

                return Deserialize(fileContent);
            }
            catch (Exception e)
            {
                e.Trace();
                throw;
            }
        }

        /// <summary>
        /// A null directory yields an empty string rather than an exception.
        /// </summary>
        public string GetJsonFullPath(string? projectDirectory)
        {
            if (projectDirectory == null)
            {
                return string.Empty;
            }

            return GenerateJsonPath(projectDirectory);
        }

        /// <summary>
        /// Hashes the same indented JSON that a save would write. Lists that serialize to identical
        /// text, including the same order, get the same reference. The shell service turns this
        /// reference into the assembly name.
        /// </summary>
        public string GetUniqueSerializationReference(IEnumerable<GlobalVariableDefinition> variables)
        {
            return HashUtils.ComputeSHA256HashBase64Encoded(Serialize(variables));
        }

        protected string GenerateJsonPath(string projectDirectory) => _fileSystem.Path.Combine(projectDirectory, ".project", "globalVariables.json");

        /// <summary>
        /// Formatting.Indented keeps the saved file readable. It also means the hash in
        /// GetUniqueSerializationReference depends on this exact formatting.
        /// </summary>
        protected static string Serialize(IEnumerable<GlobalVariableDefinition> variables) => JsonConvert.SerializeObject(variables, Formatting.Indented);

        protected static IEnumerable<GlobalVariableDefinition> Deserialize(string json) => JsonConvert.DeserializeObject<IEnumerable<GlobalVariableDefinition>>(json);
    }
}
