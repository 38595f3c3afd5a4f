/*
 * Visual Basic counterpart of the C# compiler service: it parses source into syntax trees, creates
 * a DLL compilation and emits it to streams in the same order. A failed emit becomes a
 * VisualBasicCompilationException whose message lists the emit diagnostics.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.Text;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public class VisualBasicCompilerService : ICompilerService
    {
        public SyntaxTree ParseSyntaxTree(SourceText text, string path = null)
        {
            // A null path becomes an empty string, so text without a file still parses.
            return SyntaxFactory.ParseSyntaxTree(text, path: path ?? string.Empty);
        }
        
        public Compilation GetCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<MetadataReference> references, bool withDebugInfo = false)
        {
            // Option Infer is on, so locals declared without As take the type of their
            // initializer; the script class name is fixed to Script, and withDebugInfo selects
            // Debug or Release optimisation. Unlike the C# service, no warning level is set here.
            var vbCompilationOptions = new VisualBasicCompilationOptions(
                OutputKind.DynamicallyLinkedLibrary,
                scriptClassName: "Script",
                optionInfer:true,
                optimizationLevel: withDebugInfo ? OptimizationLevel.Debug : OptimizationLevel.Release);

            return VisualBasicCompilation.Create(assemblyName, syntaxTrees, references, vbCompilationOptions);
        }

        public void Emit(Stream stream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope)
        {
            HandleEmitResults(compilation.Emit(stream, manifestResources: manifestResources), scope);
        }

        public void Emit(Stream stream, Stream pdbStream, Stream xmlStream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope, EmitOptions emitOptions)
        {
            // This overload also writes the PDB and XML documentation streams and passes the
            // caller's emit options through.
            HandleEmitResults(compilation.Emit(stream, pdbStream, xmlStream, manifestResources: manifestResources, options: emitOptions), scope);
        }

        public void HandleEmitResults(EmitResult emitResult, LoggingScope scope)
        {
            // On failure, every diagnostic, including warnings, goes into the exception message.
            if (emitResult.Success) return;

            var errorMessage = emitResult.GetErrorMessage(scope);
            throw new VisualBasicCompilationException(errorMessage);
        }
    }
}
