/*
 * Public compiler contract. It covers compiling sources to CompiledAssemblyInfo results,
 * generating source string pairs, compiling to strings, and compiling given workflows and
 * references into a caller-supplied list. It also writes assemblies or sources out. Two internal
 * contracts follow: the settings of a library generation request, and a store of reflection
 * assemblies.
 */
using System.Collections.Generic;
using System.Xaml;
using Microsoft.CodeAnalysis;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.CompilerV3;
using UiPath.ActivityCompiler.Options;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Interfaces
{
    public interface ICompiler
    {
        IEnumerable<CompiledAssemblyInfo> CompileSources(
            LoggingScope scope,
            CompilationDependencies compilerOptions);

        IEnumerable<System.Tuple<string, string>> GenerateSources(
            LoggingScope scope,
            CompilationDependencies compilerOptions);

        IEnumerable<string> Compile(
            LoggingScope scope,
            CompilationDependencies compilerOptions,
            XamlSchemaContext schemaContext = null);

        /// <summary>
        /// Returns nothing, so its output comes back only through the compileOut list or other side
        /// effects.
        /// </summary>
        void Compile(
            LoggingScope scope,
            List<CompiledAssemblyInfo> compileOut,
            string fullRootPath,
            IEnumerable<IWorkflow> workflows,
            IEnumerable<MetadataReference> references,
            CompilationToStreamOptions compilationOptions);

        void AssemblyWriter(LoggingScope scope, IEnumerable<CompiledAssemblyInfo> compilations);

        /// <summary>
        /// Takes string pairs in the shape GenerateSources returns, plus an output path.
        /// </summary>
        void SourceWriter(
            LoggingScope scope,
            string outputPath,
            IEnumerable<System.Tuple<string, string>> sources);
    }

    internal interface IGenerateLibraryRequest
    {
        /// <summary>
        /// Flags split compilation and, through AddAssemblyHash, whether a hash is added.
        /// </summary>
        bool IsSplitCompilation { get; }
        string LibraryName { get; }
        Dictionary<string, PathToClassNameEntry> PathsToClassNames { get; }
        string RootPath { get; }
        bool AddAssemblyHash { get; }
        string OutputFolder { get; }
        string TemporarySourceFilesFolder { get; }
    }

    /// <summary>
    /// A store of loaded assemblies: TryAdd reports by its bool whether an assembly was added, and
    /// Concat returns a combined sequence rather than changing the store.
    /// </summary>
    internal interface ILibraryFactoryAssemblyRepository
    {
        IEnumerable<System.Reflection.Assembly> GetAssemblies();
        void AddRange(IEnumerable<System.Reflection.Assembly> assemblies);
        IEnumerable<System.Reflection.Assembly> Concat(IEnumerable<System.Reflection.Assembly> assemblies);
        bool TryAdd(System.Reflection.Assembly assembly);
    }
}
