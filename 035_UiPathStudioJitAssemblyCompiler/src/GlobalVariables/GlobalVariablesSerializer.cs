/*
 * Reads global variable definitions from .project/globalVariables.json under a project directory
 * and derives a content hash for naming compiled assemblies. LoadGlobalVariables returns an empty
 * sequence when the file is missing, but traces and rethrows any read or parse error.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    public class GlobalVariablesSerializer : IGlobalVariablesSerializer, IGlobalVariablesFileReader
    {
        protected readonly IFileSystem _fileSystem;

        public GlobalVariablesSerializer(IFileSystem fileSystem) => _fileSystem = fileSystem;
        
        public IEnumerable<GlobalVariableDefinition> LoadGlobalVariables(string projectDirectory)
        {
            try
            {
                var path = GenerateJsonPath(projectDirectory);
                if (!_fileSystem.File.Exists(path))
                    return Enumerable.Empty<GlobalVariableDefinition>();

                var json = _fileSystem.File.ReadAllText(path);
                
                return Deserialize(json);
            }
            catch (Exception e)
            {
                UiPath.Shared.ExceptionMethods.Trace(e);
                throw;
            }
        }

        public string GetJsonFullPath(string projectDirectory)
        {
            // A null directory yields an empty string instead of a combined path.
            if (projectDirectory == null) return string.Empty;
            return GenerateJsonPath(projectDirectory);
        }

        /// <summary>
        /// This is the Base64 SHA-256 of the indented JSON. Any change to a serialized property, or
        /// to list order, changes the reference and with it the name from GetAssemblyName.
        /// </summary>
        public string GetUniqueSerializationReference(IEnumerable<GlobalVariableDefinition> variables) =>
            HashUtils.ComputeSHA256HashBase64Encoded(Serialize(variables));

        protected string GenerateJsonPath(string projectDirectory) =>
            _fileSystem.Path.Combine(
                projectDirectory,
                ".project",
                "globalVariables.json");

        protected static string Serialize(IEnumerable<GlobalVariableDefinition> variables) =>
            JsonConvert.SerializeObject(variables, Formatting.Indented);

        protected static IEnumerable<GlobalVariableDefinition> Deserialize(string json) =>
            JsonConvert.DeserializeObject<IEnumerable<GlobalVariableDefinition>>(json);
    }
}
