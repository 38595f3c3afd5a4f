/*
 * Compiles every file unit into its own assembly in parallel, then compiles the
 * file-path-to-activity mapper source into one more assembly. It returns pairs of output .dll path
 * and the memory stream produced by CompileSyntaxTrees. Per-unit assembly names come from
 * LibraryName combined with the unit's relative path. The mapper assembly is named LibraryName
 * itself.
 */
using System.Collections.Concurrent;
using CompilationUtils = UiPath.WorkflowProcessor.Common.Utils.AssemblyNamingUtils;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class SplitCompilationsGeneratorService : CompilationsGeneratorService
    {
        public SplitCompilationsGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(
            generatorServiceArguments)
        {
        }

        protected override IEnumerable<Tuple<string, MemoryStream>> GenerateCompilationsInternal(ProjectCompilationUnit projectCompilationUnit)
        {
            // A ConcurrentBag is used because the parallel iterations add to it concurrently. The
            // returned sequence therefore has no guaranteed order, including the mapper entry.
            var compilations = new ConcurrentBag<Tuple<string, MemoryStream>>();

            Parallel.ForEach(
                projectCompilationUnit.CompilationUnits,
                fileCompilationUnit =>
                {
                    var syntaxTrees = new List<Microsoft.CodeAnalysis.SyntaxTree>();
                    // Every code item from code generation becomes its own syntax tree: the
                    // workflow code plus each factory class.
                    foreach (string codeItem in fileCompilationUnit.CodeItems)
                    {
                        syntaxTrees.Add(
                            _compilerService.ParseSyntaxTree(Microsoft.CodeAnalysis.Text.SourceText.From(codeItem)));
                    }

                    // The unit's own assembly attributes are compiled into its assembly, so each
                    // split assembly carries its XAML hash and namespace attributes.
                    syntaxTrees.Add(
                        _compilerService.ParseSyntaxTree(
                            Microsoft.CodeAnalysis.Text.SourceText.From(fileCompilationUnit.AssemblyAttributes)));

                    string assemblyNameWithoutExtension = CompilationUtils.GetActivityAssemblyShortName(CompilationOptions.LibraryName,
                        fileCompilationUnit.RelativeFilePath);
                    // Only Item1, the stream, is kept. Item2 of the result is not used here.
                    var mapping = CompileSyntaxTrees(assemblyNameWithoutExtension, syntaxTrees).Item1;
                    var assemblyOutputPath = Path.Combine(CompilationOptions.OutputFolder, assemblyNameWithoutExtension + ".dll");
                    compilations.Add(new(assemblyOutputPath, mapping));
                });

            var filePathToActivityMapperSyntaxTree =
                _compilerService.ParseSyntaxTree(
                    Microsoft.CodeAnalysis.Text.SourceText.From(projectCompilationUnit.FilePathToActivityMapper));

            // A null LibraryName is turned into "". With null or empty, the mapper assembly is
            // named "" and its path becomes OutputFolder combined with ".dll".
            string activitiesNamespaceLibraryName = string.IsNullOrEmpty(CompilationOptions.LibraryName) ? "" : CompilationOptions.LibraryName;
            var activitiesNamespaceResult = CompileSyntaxTrees(
                    activitiesNamespaceLibraryName,
                    new[] { filePathToActivityMapperSyntaxTree }).Item1;
            var activitiesMapperAssemblyOutputPath = Path.Combine(CompilationOptions.OutputFolder, activitiesNamespaceLibraryName + ".dll");
            // Added after Parallel.ForEach returns, so the mapper assembly is compiled only once
            // every per-file compilation has finished.
            compilations.Add(new(activitiesMapperAssemblyOutputPath, activitiesNamespaceResult));
            
            return compilations;
        }
    }
}
