/*
 * Reports which global variables assembly a project should reference. It loads the project's
 * definitions and hashes their JSON into a content-based assembly name. It then places that name
 * as a .dll under the local global variables folder, so each distinct set of definitions maps to
 * its own file name. Only the path is computed; whether the file exists is not checked.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.Extensions;

namespace UiPath.Studio.Workflow.Shared.GlobalVariables
{
    public class GlobalVariablesShellService : IGlobalVariablesShellService
    {
        private readonly IGlobalVariablesSerializer _variablesSerializer;
        private readonly IFileSystem _fileSystem;

        public GlobalVariablesShellService(IGlobalVariablesSerializer variablesSerializer, IFileSystem fileSystem)
        {
            _variablesSerializer = variablesSerializer;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Returns an empty list for legacy projects, library projects, or when the local folder
        /// cannot be prepared. Otherwise it returns a list with exactly one path.
        /// </summary>
        public IEnumerable<string> GetAssemblies(IProject project)
        {
            if (project.TargetFramework == TargetFramework.Legacy)
            {
                return new List<string>();
            }

            if (!project.HasGlobalVariables())
            {
                return new List<string>();
            }

            var projectGlobalVariablesDll = GetProjectGlobalVariables(project.Directory).path;
            if (projectGlobalVariablesDll == null)
            {
                return new List<string>();
            }

            return new List<string> { projectGlobalVariablesDll };
        }

        /// <summary>
        /// Loading comes first and throws if the JSON is unreadable. Preparing the directory
        /// creates it as a side effect. The loaded definitions are returned with the path, but
        /// GetAssemblies uses only the path.
        /// </summary>
        private (string path, IEnumerable<GlobalVariableDefinition> variables) GetProjectGlobalVariables(string projectDirectory)
        {
            var globalVariables = _variablesSerializer.LoadGlobalVariables(projectDirectory);

            var localVariablesDirectory = GlobalVariablesPathUtils.GetLocalVariablesDirectory(_fileSystem, projectDirectory);
            var assemblyName = GlobalVariablesPathUtils.GetAssemblyName(_variablesSerializer.GetUniqueSerializationReference(globalVariables));

            // If the directory could not be created, localVariablesDirectory is null and no path is returned.
            if (localVariablesDirectory == null)
            {
                return (null, globalVariables);
            }

            // For example, an assembly name "GlobalVariablesaBc1" gives
            // <project>/.local/.globalvariables/GlobalVariablesaBc1.dll.
            var globalVariablesDll = _fileSystem.Path.Combine(localVariablesDirectory, $"{assemblyName}.dll");

            return (globalVariablesDll, globalVariables);
        }
    }
}
