/*
 * Loads, attributes and compiles a project's coded workflows. The three services share one
 * ProjectCompilationUnit. The code generator fills CodeItems with each source file's text, keyed
 * by its absolute path. The attributes generator sets AssemblyAttributes. The compilations
 * generator then reads both and returns a single "<library>.Core.dll" stream, so it must run after
 * the other two.
 */
using Microsoft.CodeAnalysis.Text;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>The project's coded workflows (its .cs source files), read as they are.</summary>
    internal class CodedWorkflowsCodeGeneratorService : CodeGeneratorService
    {
        public CodedWorkflowsCodeGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        protected override void GenerateCodeInternal(ProjectCompilationUnit projectCompilationUnit, LoggingScope loggingScope)
        {
            // Materialised once so that the file count and index can be passed to the logger as
            // progress.
            var sourceFiles = SourceFiles.ToList();
            for (var i = 0; i < sourceFiles.Count; i++)
            {
                // Relative entries are resolved against PathToCompile, while rooted ones stay as
                // they are. The resulting absolute path is the key, and it later becomes the
                // syntax tree's path. If two entries resolve to the same file, the indexer
                // overwrites the earlier text instead of throwing.
                var sourceFile = Path.GetFullPath(sourceFiles[i], CompilationOptions.PathToCompile);
                LoggingManager.ExecuteCodeGenerator(loggingScope, _ => projectCompilationUnit.CodeItems[sourceFile] = File.ReadAllText(sourceFile),
                    sourceFiles.Count, sourceFiles[i], i);
            }
        }
    }

    internal class CodedWorkflowsAssemblyAttributesGeneratorService : AssemblyAttributesGeneratorService
    {
        internal CodedWorkflowsAssemblyAttributesGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        public override void GenerateAssemblyAttributes(ref ProjectCompilationUnit projectCompilationUnit)
        {
            // Replaces whatever AssemblyAttributes held before. The compilations service adds it
            // as an extra syntax tree only when it is non-null.
            projectCompilationUnit.AssemblyAttributes = AssemblyInfoFactory.GenerateAssemblyInfo(AssemblyVersion, "C#");
        }
    }

    /// <summary>
    /// Compiles the coded workflows into the project's "&lt;library&gt;.Core" assembly, each syntax
    /// tree under its file path.
    /// </summary>
    internal class CodedWorkflowsCompilationsGeneratorService : CompilationsGeneratorService
    {
        public CodedWorkflowsCompilationsGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        protected override IEnumerable<Tuple<string, MemoryStream>> GenerateCompilationsInternal(ProjectCompilationUnit projectCompilationUnit)
        {
            // Each tree is parsed under its file path, so diagnostics for a coded workflow name
            // the file it came from.
            var syntaxTrees = projectCompilationUnit.CodeItems
                .Select(codeItem => _compilerService.ParseSyntaxTree(SourceText.From(codeItem.Value), codeItem.Key))
                .ToList();

            if (projectCompilationUnit.AssemblyAttributes != null)
                syntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(projectCompilationUnit.AssemblyAttributes)));

            var assemblyName = LibraryName + ".Core";
            // Only the emitted stream is kept; the Compilation in Item2 is dropped.
            var assemblyStream = CompileSyntaxTrees(assemblyName, syntaxTrees).Item1;
            // There is a single output. For library "MyLib" it is "<OutputFolder>\MyLib.Core.dll"
            // paired with its stream.
            return [Tuple.Create(Path.Combine(CompilationOptions.OutputFolder, assemblyName + ".dll"), assemblyStream)];
        }
    }
}
