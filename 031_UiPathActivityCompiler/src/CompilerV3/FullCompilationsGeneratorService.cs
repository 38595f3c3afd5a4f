/*
 * Turns the generated sources into one or two assemblies. File code items and project-level code
 * items are parsed into syntax trees in parallel, into thread-safe bags, and the mapper and
 * assembly attribute sources are added last. The activity assembly is always compiled first. When
 * view models are supported and any file produced one, a second assembly is compiled that
 * references the first.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class FullCompilationsGeneratorService : CompilationsGeneratorService
    {
        public FullCompilationsGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        protected override IEnumerable<Tuple<string, MemoryStream>> GenerateCompilationsInternal(ProjectCompilationUnit projectCompilationUnit)
        {
            var syntaxTrees = new ConcurrentBag<SyntaxTree>();
            var viewModelsSyntaxTrees = new ConcurrentBag<SyntaxTree>();

            // Within each file, every code item becomes its own syntax tree. A view model tree is
            // collected only when support exists and the unit has view model text.
            Parallel.ForEach(projectCompilationUnit.CompilationUnits, fileCompilationUnit =>
            {
                foreach (var codeItem in fileCompilationUnit.CodeItems)
                    syntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(codeItem), null));

                if (HasViewModelsSupport && fileCompilationUnit.ViewModel != null)
                    viewModelsSyntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(fileCompilationUnit.ViewModel), null));
            });

            Parallel.ForEach(projectCompilationUnit.CodeItems, factoryCodeItem =>
            {
                syntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(factoryCodeItem.Value), null));
            });

            syntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(projectCompilationUnit.FilePathToActivityMapper), null));

            syntaxTrees.Add(_compilerService.ParseSyntaxTree(SourceText.From(projectCompilationUnit.AssemblyAttributes), null));

            var results = new List<Tuple<string, MemoryStream>>();

            var libraryName = CompilationOptions.LibraryName ?? "";

            // When a view models library is produced, the resources go into it and the activity
            // assembly is built without them. Otherwise the activity assembly carries them.
            bool generateViewModelsLibrary = HasViewModelsSupport && viewModelsSyntaxTrees.Any();

            results.Add(CompileAssembly(libraryName, syntaxTrees, generateViewModelsLibrary? Enumerable.Empty<ResourceDescription>(): projectCompilationUnit.AssemblyResources));

            if (generateViewModelsLibrary)
            {
                var activityAssemblyStream = results.Last().Item2;
                // The stream was just written, so it is rewound to let the metadata reader start
                // at the beginning.
                activityAssemblyStream.Position = 0;

                var activityMetadataReference = AssemblyMetadata.Create(
                    ModuleMetadata.CreateFromStream(activityAssemblyStream, leaveOpen: false))
                            .GetReference();

                // For a library named "Lib", the outputs are "Lib.dll" and then
                // "Lib.ViewModels.dll", with the second compiled against the first.
                results.Add(
                    CompileAssembly(
                        libraryName + ".ViewModels",
                        viewModelsSyntaxTrees,
                        projectCompilationUnit.AssemblyResources,
                        activityMetadataReference));
            }

            return results;
        }
        private Tuple<string, MemoryStream> CompileAssembly(
            string assemblyName,
            IEnumerable<SyntaxTree> syntaxTrees,
            IEnumerable<ResourceDescription> assemblyResources,
            MetadataReference activityAssemblyReference = null!)
        {
            var memoryStream = CompileSyntaxTrees(assemblyName: assemblyName, syntaxTrees, assemblyResources, activityAssemblyReference)!.Item1;

            // The returned name is the output folder combined with the assembly name plus ".dll",
            // paired with the compiled stream.
            return Tuple.Create(Path.Combine(CompilationOptions.OutputFolder!, assemblyName + ".dll"), memoryStream);
        }
    }
}
