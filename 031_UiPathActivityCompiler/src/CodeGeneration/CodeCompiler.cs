/*
 * Compiles C# source strings into an in-memory DLL with Roslyn. Each string is parsed into its own
 * syntax tree. References come from the assemblies of a fixed set of framework types plus any
 * caller-supplied references, with duplicates removed by file path. A failed emit raises
 * CSharpCompilationException listing the diagnostic messages. Otherwise the assembly image is
 * returned as the first item of the tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using System.IO;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using System.Activities;
using System.ComponentModel;
using System.Xaml;
using System.Xml;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Properties;
using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.CodeGeneration
{
    public class CodeCompiler
    {
        /// <summary>
        /// Shared, stateless comparer that treats references as equal when their FilePath strings
        /// are equal.
        /// </summary>
        internal static PortableExecutableReferenceComparer PortableExecutableReferenceComparer = new PortableExecutableReferenceComparer();

        public static Tuple<byte[], byte[]> CompileCode(LoggingScope scope, string assemblyName, string[] code, ResourceDescription[] resources,
            IEnumerable<PortableExecutableReference> dynamicReferences)
        {
            var syntaxTrees = code.Select(s => CSharpSyntaxTree.ParseText(s)).ToArray();

            var defaultReferences = (new[]
                {
                    typeof (object),
                    typeof (System.Activities.Activity),
                    typeof(XamlReader),
                    typeof(XamlWriter),
                    typeof(XmlReader),
                    typeof (System.Linq.Enumerable),
                    typeof(CategoryAttribute),
                })
                .Select(s => MetadataReference.CreateFromFile(s.Assembly.Location)).ToArray();

            if (dynamicReferences != null)
            {
                // Distinct keeps the first occurrence, so a default reference wins over a dynamic
                // one with the same path.
                defaultReferences = defaultReferences.Concat(dynamicReferences).Distinct(PortableExecutableReferenceComparer).ToArray();
            }

            var compilation = CSharpCompilation.Create(
                assemblyName: assemblyName,
                syntaxTrees,
                defaultReferences,
                new CSharpCompilationOptions(
                    OutputKind.DynamicallyLinkedLibrary));

            using (var assemblyStream = new MemoryStream())
            using (var manifestResourceStream = new MemoryStream())
            using (var win32Resources = compilation.CreateDefaultWin32Resources(true, false, null, null))
            {
                var result = compilation.Emit(
                    assemblyStream,
                    manifestResources: resources,
                    win32Resources: win32Resources);

                if (!result.Success)
                {
                    // Messages are taken from every diagnostic in the result, not only from
                    // errors.
                    var errors = result.Diagnostics.Select(s => s.GetMessage());
                    throw new CSharpCompilationException(scope.Logger.FormatErrorList(
                        Resources.CodeCompiler_CompileCode_Compile_Errors, errors.ToList(), false));
                }

                return new Tuple<byte[], byte[]>(assemblyStream.ToArray(), manifestResourceStream.ToArray());
            }
        }
    }

    internal class PortableExecutableReferenceComparer : IEqualityComparer<PortableExecutableReference>
    {
        public bool Equals(PortableExecutableReference x, PortableExecutableReference y)
        {
            // Equal only when both are non-null; two nulls compare as unequal.
            return y != null && x != null && x.FilePath == y.FilePath;
        }

        public int GetHashCode(PortableExecutableReference obj)
        {
            // A null FilePath hashes like the empty string and is consistent with Equals.
            return obj.FilePath == null ? string.Empty.GetHashCode() : obj.FilePath.GetHashCode();
        }
    }
}
