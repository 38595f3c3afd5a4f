/*
 * Gives each compilation unit its own assembly-attribute source, in parallel. The source is the
 * assembly info for AssemblyVersion, generated as C# with the hash of that unit's XAML file as
 * argument, followed by the namespace compatibility attributes for that unit. Each unit stores the
 * result in AssemblyAttributes.
 */
using System.Text;
using UiPath.ActivityCompiler.Utils;
using UiPath.Packaging.E2ETracing;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class SplitAssemblyAttributesGeneratorService : AssemblyAttributesGeneratorService
    {
        internal SplitAssemblyAttributesGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
        {
        }

        public override void GenerateAssemblyAttributes(ref ProjectCompilationUnit projectCompilationUnit)
        {
            using var activity = E2ETracing.Tracer.TraceActivity();
            // Each iteration builds into a local StringBuilder and writes only to its own unit, so
            // the parallel iterations share no mutable state here.
            Parallel.ForEach(projectCompilationUnit.CompilationUnits, fileCompilationUnit =>
            {
                var sb = new StringBuilder();
                var argument = CompilerUtils.GetXamlHash(fileCompilationUnit.AbsoluteFilePath);

                sb.AppendLine(AssemblyInfoFactory.GenerateAssemblyInfo(AssemblyVersion, "C#", argument));
                sb.AppendLine(GenerateNamespacesCompatibilityAssemblyAttributes(fileCompilationUnit));

                fileCompilationUnit.AssemblyAttributes = sb.ToString();
            });
        }
    }
}
