using System.Collections.Generic;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV2
{
    /// <summary>
    /// Builds C# libraries with Release optimization and warning level 4.
    /// </summary>
    public class CSharpCompilerService : ICompilerService
    {
        public SyntaxTree ParseSyntaxTree(SourceText text)
        {
            return SyntaxFactory.ParseSyntaxTree(text);
        }
        
        public Compilation GetCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<PortableExecutableReference> references)
        {
            var csCompilationOptions = new CSharpCompilationOptions(
                OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: OptimizationLevel.Release,
                warningLevel: 4
            );

            return CSharpCompilation.Create(
                assemblyName,
                syntaxTrees,
                references,
                csCompilationOptions);
        }
        
        /// <summary>
        /// Writes the library to the caller's stream. If compilation fails, it throws with the
        /// formatted diagnostics instead of returning a result.
        /// </summary>
        public void Emit(Stream stream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope)
        {
            var emitResult = compilation.Emit(stream, manifestResources: manifestResources);
            
            if (emitResult.Success) return;
            
            var errorMessage = emitResult.GetErrorMessage(scope);
            throw new CSharpCompilationException(errorMessage);
        }
   }
}
