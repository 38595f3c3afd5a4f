/*
 * Base class for the services that turn generated code into in-memory assemblies.
 * GenerateCompilations runs the subclass's GenerateCompilationsInternal inside the compilations
 * logging scope. Subclasses call CompileSyntaxTrees, which compiles against a reference set that
 * is built once per instance, on first use, and emits into a new MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.Logging;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>
    /// Compiles the generated code into the libraries written to the output folder, against the
    /// same references as the project compilers.
    /// </summary>
    internal abstract class CompilationsGeneratorService : GeneratorService, ICompilationsGeneratorService
    {
        /// <summary>
        /// The C# compiler service, shared by every subclass for parsing and emitting.
        /// </summary>
        protected readonly ICompilerService _compilerService = CompilerService.GetCompilerFor("C#");
        private readonly Lazy<MetadataReference[]> _references;

        protected CompilationsGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
            // Deferred, so the reference list is only built the first time something is compiled.
            // After that the same array is reused. Dynamic assemblies are filtered out before they
            // are turned into references.
            _references = new Lazy<MetadataReference[]>(() => ProjectCompiler
                .GetCompilerAssemblies(new LibraryFactoryAssemblyRepository(FixedAssemblies))
                .Where(a => !a.IsDynamic)
                .Select(System.Activities.References.GetReference)
                .ToArray());
        }

        public IEnumerable<Tuple<string, MemoryStream>> GenerateCompilations(ProjectCompilationUnit projectCompilationUnit)
        {
            IEnumerable<Tuple<string, MemoryStream>> compilations = null;
            // ToList forces the subclass's sequence to be fully enumerated inside the logging
            // scope, so any deferred work it holds runs and is logged there rather than when the
            // caller iterates.
            _loggingScope.ExecuteCompilationsGenerators(_ => compilations = GenerateCompilationsInternal(projectCompilationUnit).ToList());
            return compilations;
        }

        protected abstract IEnumerable<Tuple<string, MemoryStream>> GenerateCompilationsInternal(ProjectCompilationUnit projectCompilationUnit);

        /// <summary>
        /// The caller owns the returned stream; the compilation it was emitted from comes with it.
        /// </summary>
        protected Tuple<MemoryStream, Compilation> CompileSyntaxTrees(
            string assemblyName,
            IEnumerable<SyntaxTree> syntaxTrees,
            IEnumerable<ResourceDescription> assemblyResources = null,
            MetadataReference activityAssemblyReference = null)
        {
            // The extra activity assembly is added with Enumerable.Append, which yields a new
            // sequence. The cached reference array itself is never changed.
            var references = activityAssemblyReference == null ? _references.Value : _references.Value.Append(activityAssemblyReference);
            var compilation = _compilerService.GetCompilation(assemblyName, syntaxTrees, references);
            var assemblyStream = new MemoryStream();
            // A null resource list becomes an empty one. The logging scope is passed along to the
            // emit.
            _compilerService.Emit(assemblyStream, compilation, assemblyResources ?? Enumerable.Empty<ResourceDescription>(), _loggingScope);
            return Tuple.Create(assemblyStream, compilation);
        }
    }
}
