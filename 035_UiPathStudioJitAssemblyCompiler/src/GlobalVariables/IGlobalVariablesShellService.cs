/*
 * Lists global-variable assemblies for a project, with overloads for IProject and
 * IWorkflowProject.
 */
using System.Collections.Generic;
using UiPath.Project;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesShellService
{
    IEnumerable<string> GetAssemblies(IProject project);

    IEnumerable<string> GetAssemblies(IWorkflowProject project);
}
