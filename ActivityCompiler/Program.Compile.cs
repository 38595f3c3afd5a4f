using UiPath.ActivityCompiler.CompilerV3;
using UiPath.ActivityCompiler.Logging;
using ProjectCompilerOptions = UiPath.Studio.ProjectCompiler.Models.CompilerOptions;
using UiPath.Studio.Contracts.Utils;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.ActivityCompiler.CommandLine;

internal static partial class Program
{
    /// <summary>
    /// Compiles the project's code source files (coded workflows) into its "&lt;library&gt;.Core" library,
    /// then loads the project's workflow documents (not its .cs entries, the coded workflows) and runs
    /// 031's V3 compiler on them (one library, or one per workflow when the options ask for split
    /// compilation), writing each library it returns.
    /// </summary>
    static partial void Compile(CompilationOptions compilationOptions, ProjectCompilerOptions projectFiles, LoggingScope scope, ref bool compiled)
    {
        compiled = true;
        List<IWorkflowDocument> projectWorkflows = null;
        scope.ExecutePreCompile(preCompile => preCompile.ExecuteXamlListBuilder(listScope =>
        {
            var preprocessor = new WorkflowDocumentPreprocessor(compilationOptions.PathToCompile, compilationOptions.LibraryName);
            projectWorkflows = projectFiles.MapperEntries.Where(file => !file.HasCSharpExtension()).Select(file => (IWorkflowDocument)preprocessor.Load(listScope, file)).ToList();
        }));
        var toCompile = projectFiles.WorkflowsToCompile.Select(file => Path.GetFullPath(file, compilationOptions.PathToCompile)).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var workflowsToCompile = projectWorkflows.Where(document => toCompile.Contains(document.DocumentAbsolutePath)).ToList();

        // The code source files first, into "<library>.Core", which the embedded mapper of a non-Portable
        // project points its coded workflows at (a Portable project's pack carries them as content only).
        if (compilationOptions.EmbedMapperFunction && compilationOptions.SourceFiles?.Any() == true)
            foreach (var (path, stream) in CompilerServiceFactory.BuildCompilerService(CompilerType.CodedWorkflows, new CompilationDependencies(compilationOptions, projectFiles.Dependencies?.Select(System.Reflection.Assembly.LoadFrom).ToDictionary(assembly => assembly.GetName().Name), [], [], []), scope).Compile())
                scope.ExecuteCompilerV3AssemblyWriter(_ => File.WriteAllBytes(path, stream.ToArray()), path);

        foreach (var (path, stream) in ProjectCompilerFactory.GetProjectCompiler(projectWorkflows, workflowsToCompile, compilationOptions).Compile(scope))
            scope.ExecuteCompilerV3AssemblyWriter(_ => File.WriteAllBytes(path, stream.ToArray()), path);
    }
}
