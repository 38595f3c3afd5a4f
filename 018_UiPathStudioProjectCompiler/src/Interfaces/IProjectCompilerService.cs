/*
 * Declares the project compile contract, including cleanup inherited from
 * IProjectCompilerCleanUpService. TryCalculateCompilationDependencies computes workflow references
 * from workflows and source files. CompileAsync takes a ProjectCompilationDependencies record with
 * a project and settings.
 */
using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.Workflow.Shared.Execution;

namespace UiPath.Studio.ProjectCompiler.Interfaces;

public interface IProjectCompilerService : IProjectCompilerCleanUpService
{
    /// <summary>
    /// Gathers every input of one compile; bindingsFilePath is optional and defaults to null.
    /// </summary>
    public record ProjectCompilationDependencies(
        IEnumerable<string> mapperEntries,
        IEnumerable<string> workflowsToCompile,
        IEnumerable<CodeSourceFile> sourceFiles,
        IEnumerable<string> referencedAssemblies,
        IEnumerable<string> localAssemblies,
        string bindingsFilePath = null);

    Task<CompilerResult> CompileAsync(ProjectCompilationDependencies deps, IWorkflowProject project, IProjectCompilerSettings settings, IWorkflowProject originalProject = null);

    Task<WorkflowReferences> TryCalculateCompilationDependencies(string projectName, string projectPath, IEnumerable<string> workflowsToCompile, IDictionary<string, CodeSourceFile> codeSourceFiles);
}
