/*
 * Contract that splits compilation into three steps: parse source text, create a compilation from
 * trees and references, and emit it to a stream with manifest resources, logging through the given
 * scope.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public interface ICompilerService
    {
        SyntaxTree ParseSyntaxTree(SourceText text);
        Compilation GetCompilation(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, IEnumerable<PortableExecutableReference> references);
        void Emit(Stream stream, Compilation compilation, IEnumerable<ResourceDescription> manifestResources, LoggingScope scope);
    }
}
