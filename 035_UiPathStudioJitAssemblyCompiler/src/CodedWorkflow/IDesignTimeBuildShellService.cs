/*
 * Lists assemblies for a project, with one overload for IProject and one for IWorkflowProject.
 */
using System.Collections.Generic;
using UiPath.Project;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;

public interface IDesignTimeBuildShellService
{
    IEnumerable<string> GetAssemblies(IProject project);
    
    IEnumerable<string> GetAssemblies(IWorkflowProject project);
}
