/*
 * Reports which global variables assembly a project should load. Both overloads first check
 * eligibility, then load the project's definitions and hash them. They build the expected DLL path
 * in the local variables folder, which GetLocalVariablesDirectory creates as a side effect. The
 * file's existence is not checked, and errors from loading the JSON reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables
{
    public sealed class GlobalVariablesShellService : IGlobalVariablesShellService
    {
        private readonly IGlobalVariablesSerializer _variablesSerializer;
        private readonly IFileSystem _fileSystem;

        public GlobalVariablesShellService(IGlobalVariablesSerializer variablesSerializer, IFileSystem fileSystem)
        {
            _variablesSerializer = variablesSerializer;
            _fileSystem = fileSystem;
        }

        public IEnumerable<string> GetAssemblies(IProject project)
        {
            if (!project.HasGlobalVariables())
                return new List<string>();

            var (assemblyPath, _) = GetProjectGlobalVariables(project.Directory);

            return assemblyPath == null ? new List<string>() : new List<string> { assemblyPath };
        }

        public IEnumerable<string> GetAssemblies(IWorkflowProject project)
        {
            if (!project.SupportsGlobalVariables())
                return Array.Empty<string>();

            var (assemblyPath, _) = GetProjectGlobalVariables(project.ProjectDirectory);

            return assemblyPath == null ? [] : [assemblyPath];
        }

        private (string assemblyPath, IEnumerable<GlobalVariableDefinition> globalVariables) GetProjectGlobalVariables(string projectDirectory)
        {
            var globalVariables = _variablesSerializer.LoadGlobalVariables(projectDirectory);
            var localVariablesDirectory = GlobalVariablesPathUtils.GetLocalVariablesDirectory(_fileSystem, projectDirectory);
            // The name follows the definitions' hash, so edited definitions normally point to a
            // different file.
            var assemblyName = GlobalVariablesPathUtils.GetAssemblyName(_variablesSerializer.GetUniqueSerializationReference(globalVariables));
            // A null folder means GetLocalVariablesDirectory caught an exception, and the
            // overloads then return an empty list.
            var assemblyPath = localVariablesDirectory == null ? null : _fileSystem.Path.Combine(localVariablesDirectory, assemblyName + ".dll");

            return (assemblyPath, globalVariables);
        }
    }
}
