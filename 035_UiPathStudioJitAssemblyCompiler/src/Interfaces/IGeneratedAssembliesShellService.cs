/*
 * Extends ILocalAssembliesReader with lookups of generated assemblies. It returns all of them for
 * a project, plus single path strings for the global variables and design-time build assemblies.
 */
using System.Collections.Generic;
using UiPath.Project.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public interface IGeneratedAssembliesShellService : ILocalAssembliesReader
{
    IEnumerable<string> GetAssemblies(IProject project);

    string GetGlobalVariablesAssembly(IProject workflowProjectModel);

    string GetDesignTimeBuildAssembly(IProject workflowProjectModel);
    string GetDesignTimeBuildAssembly(IWorkflowProjectModel workflowProjectModel);
}
