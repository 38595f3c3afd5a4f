/*
 * Repairs a workflow project and returns a read-only collection of strings.
 */
using System.Collections.Generic;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;

public interface IWebAppRepairService
{
    IReadOnlyCollection<string> Repair(IWorkflowProject project);
}
