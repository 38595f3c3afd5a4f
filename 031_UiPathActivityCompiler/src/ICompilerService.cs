/*
 * Contract for the Roslyn steps: parse source text into a syntax tree, build a compilation from
 * trees and references with optional debug info, emit it with manifest resources, and report emit
 * results to a logging scope.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.Text;
using System.Collections.Generic;
using System.IO;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler
{
    internal interface ICompilerService
    {
        SyntaxTree ParseSyntaxTree(SourceText text, string path = null);

        Compilation GetCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<MetadataReference> references,bool withDebugInfo = false);

        void Emit(Stream stream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope);

        /// <summary>
        /// This overload also writes a PDB and XML stream and takes explicit EmitOptions.
        /// </summary>
        void Emit(Stream stream, Stream pdbStream, Stream xmlStream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope, EmitOptions emitOptions);

        void HandleEmitResults(EmitResult emitResult, LoggingScope scope);
    }
}
