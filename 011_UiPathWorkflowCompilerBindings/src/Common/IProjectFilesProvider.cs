/*
 * Declares how a project's C# source files and workflow files are listed, with extra injected
 * workflows and a resettable cache.
 */
using System.Collections.Generic;
using UiPath.Project;

namespace UiPath.WorkflowCompiler.Bindings.Common;

public interface IProjectFilesProvider
{
    void Initialize(IWorkflowProject project, IEnumerable<string> excludedFromCompilation);
    void InjectWorkflows(IEnumerable<string> workflows);
    void ResetInjectedWorkflows();
    void ResetCache();
    IReadOnlyCollection<string> GetCSharpSourceFiles();
    IReadOnlyCollection<string> GetWorkflows();
}
