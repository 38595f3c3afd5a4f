/*
 * Base for services that emit assembly-level attribute source text. The constructor passes the
 * configured version through CompilerUtils.GetVersion once and keeps its string form for
 * subclasses. Subclasses implement GenerateAssemblyAttributes and can call
 * GenerateNamespacesCompatibilityAssemblyAttributes, which returns two attribute lines mapping a
 * compilation unit's namespaces to a library-specific XML namespace.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using UiPath.ActivityCompiler.Constants;
using UiPath.ActivityCompiler.Utils;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal abstract class AssemblyAttributesGeneratorService : GeneratorService, IAssemblyAttributesGeneratorService
    {
        protected AssemblyAttributesGeneratorService(GeneratorServiceArguments generatorServiceArguments) : 
            base(generatorServiceArguments)
        {
            var versionStr = generatorServiceArguments.CompilerOptions.CompilationOptions.Version;
            var version = CompilerUtils.GetVersion(versionStr);
            AssemblyVersion = version.ToString();
        }

        protected string AssemblyVersion { get; }

        public abstract void GenerateAssemblyAttributes(ref ProjectCompilationUnit projectCompilationUnit);
        
        [SuppressMessage("ReSharper", "UnusedLocal.Local")]
        protected string GenerateNamespacesCompatibilityAssemblyAttributes(ICompilationUnit compilationUnit)
        {
            var newClrNamespace = compilationUnit.ResolvedNamespaceName;
            // The local functions below read xmlNamespace only when they are called, after the
            // optional suffix is appended, so both attributes use the final URI.
            var xmlNamespace = $"http://schemas.uipath.com/workflow/activities/{CompilationOptions.LibraryName}";

            // Maps the unit's original CLR namespace in the library assembly to the XML namespace,
            // so markup written against the old namespace can still resolve.
            string GenerateXmlnsCompatibleWithAttribute()
            {
                var clrNamespace = compilationUnit.OriginalNamespaceName;
                var library = CompilationOptions.LibraryName;
                return $"[assembly: XmlnsCompatibleWith(\"clr-namespace:{clrNamespace};assembly={library}\", \"{xmlNamespace}\")]";
            }

            string GenerateXmlnsDefinitionAttribute()
            {
                return $"[assembly: XmlnsDefinition(\"{xmlNamespace}\", \"{newClrNamespace}\")]";
            }

            // Example: library "Lib" with part "Sub" gives ".../activities/Lib/Sub"; a null or
            // empty part keeps the base URI.
            if (!string.IsNullOrEmpty(compilationUnit.XmlNamespacePart))
            {
                xmlNamespace = $"{xmlNamespace}/{compilationUnit.XmlNamespacePart}";
            }

            // The output is the compatibility line, then the definition line, each ending in a
            // newline.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(GenerateXmlnsCompatibleWithAttribute());
            sb.AppendLine(GenerateXmlnsDefinitionAttribute());

            return sb.ToString();
        }
    }
}
