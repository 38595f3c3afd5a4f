/*
 * Chooses the split or full project compiler from the options, after running
 * LoadWorkflowFoundationAssemblies once.
 */
using System.Collections.Generic;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.ActivityCompiler.CompilerV3;

internal static class ProjectCompilerFactory
{
    /// <summary>
    /// The static constructor runs once, before the first call to GetProjectCompiler, so those
    /// assemblies are loaded before any compiler is created.
    /// </summary>
    static ProjectCompilerFactory()
    {
        AssemblyUtils.LoadWorkflowFoundationAssemblies();
    }

    public static IProjectCompiler GetProjectCompiler(IEnumerable<IWorkflowDocument> projectWorkflows,
        IEnumerable<IWorkflowDocument> workflowsToCompile, CompilationOptions compilationOptions,
        IEnumerable<KeyValuePair<string, System.Reflection.Assembly>>? fixedAssemblies = null)
    {
        return compilationOptions.SplitCompilation
            ? new SplitProjectCompiler(projectWorkflows, workflowsToCompile, compilationOptions, fixedAssemblies)
            : new FullProjectCompiler(projectWorkflows, workflowsToCompile, compilationOptions, fixedAssemblies);
    }
}
