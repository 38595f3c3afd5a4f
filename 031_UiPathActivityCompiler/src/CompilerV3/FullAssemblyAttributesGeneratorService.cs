/*
 * Builds the library's single attributes text: the version AssemblyInfo first, then one block of
 * namespace-compatibility attributes for each compilation unit, each on its own line.
 */
using System.Text;

namespace UiPath.ActivityCompiler.CompilerV3
{
    /// <summary>One AssemblyInfo for the whole library, with the namespace attributes of every workflow in it.</summary>
    internal class FullAssemblyAttributesGeneratorService : AssemblyAttributesGeneratorService
    {
        internal FullAssemblyAttributesGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        public override void GenerateAssemblyAttributes(ref ProjectCompilationUnit projectCompilationUnit)
        {
            var sb = new StringBuilder();
            sb.AppendLine(AssemblyInfoFactory.GenerateAssemblyInfo(AssemblyVersion, "C#"));

            // Units are processed in collection order. With no units, only the AssemblyInfo line
            // remains.
            foreach (var fileCompilationUnit in projectCompilationUnit.CompilationUnits)
                sb.AppendLine(GenerateNamespacesCompatibilityAssemblyAttributes(fileCompilationUnit));

            projectCompilationUnit.AssemblyAttributes = sb.ToString();
        }
    }
}
