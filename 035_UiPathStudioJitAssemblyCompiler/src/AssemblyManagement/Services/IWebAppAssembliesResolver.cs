/*
 * Resolves a sequence of assembly file paths for a given workflow project.
 */
using System.Collections.Generic;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;

public interface IWebAppAssembliesResolver
{
    IEnumerable<string> GetAssembliesPaths(IWorkflowProject project);
}
