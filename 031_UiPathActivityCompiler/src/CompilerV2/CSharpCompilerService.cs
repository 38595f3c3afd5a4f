/*
 * Roslyn-based C# compiler service that parses source into syntax trees, creates a DLL compilation
 * and emits it to streams. Callers parse first, then compile, then call one of the two Emit
 * overloads. Compilation problems surface at emit, where a failed result becomes a
 * CSharpCompilationException.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public class CSharpCompilerService : ICompilerService
    {
        public SyntaxTree ParseSyntaxTree(SourceText text, string path = null)
        {
            // A null path becomes an empty string, so text without a file still parses.
            return SyntaxFactory.ParseSyntaxTree(text, path: path ?? string.Empty);
        }
        
        public Compilation GetCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<MetadataReference> references, bool withDebugInfo = false)
        {
            // withDebugInfo only changes the optimisation level: Debug when true, Release
            // otherwise; the warning level is fixed at 4.
            var csCompilationOptions = new CSharpCompilationOptions(
                OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: withDebugInfo ? OptimizationLevel.Debug : OptimizationLevel.Release,
                warningLevel: 4
            );

            return CSharpCompilation.Create(
                assemblyName,
                syntaxTrees,
                references,
                csCompilationOptions);
        }
        
        public void Emit(Stream stream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope)
        {
            HandleEmitResults(compilation.Emit(stream, manifestResources: manifestResources), scope);
        }

        /// <summary>
        /// This overload also writes the PDB and XML documentation streams and passes the caller's
        /// emit options through.
        /// </summary>
        public void Emit(Stream stream, Stream pdbStream, Stream xmlStream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope, EmitOptions emitOptions)
        {
            HandleEmitResults(compilation.Emit(stream, pdbStream, xmlStream, manifestResources: manifestResources, options: emitOptions), scope);
        }

        public void HandleEmitResults(EmitResult emitResult, LoggingScope scope)
        {
            // On failure, every diagnostic, including warnings, goes into the message.
            if (emitResult.Success) return;

            var errorMessage = emitResult.GetErrorMessage(scope);
            throw new CSharpCompilationException(errorMessage);
        }
   }
}
