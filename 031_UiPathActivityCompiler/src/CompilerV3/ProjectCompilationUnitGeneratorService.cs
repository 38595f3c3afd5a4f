/*
 * Builds a ProjectCompilationUnit from the workflow documents. Each mapper entry becomes a
 * FileCompilationUnit marked Mapper, and also Compile when its absolute path is among the
 * workflows to compile. Units are grouped by class name. Inside a group, units whose resolved
 * namespaces collide get a hash suffix, and units whose file is not directly in the project
 * directory get the resolved namespace as their XmlNamespacePart. The whole run is traced as one
 * E2E activity named after the method.
 */
using System.Linq;
using System.Runtime.Loader;
using UiPath.ActivityCompiler.Utils;
using UiPath.Packaging.E2ETracing;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.ActivityCompiler.CompilerV3;

internal class ProjectCompilationUnitGeneratorService : GeneratorService, IProjectCompilationUnitGeneratorService
{
    public ProjectCompilationUnitGeneratorService(GeneratorServiceArguments generatorServiceArguments) : base(generatorServiceArguments)
    {
    }

    public ProjectCompilationUnit GenerateProjectCompilationUnit(IEnumerable<IWorkflowDocument> mapperEntries, IEnumerable<IWorkflowDocument> workflowsToCompile) =>
        E2ETracing.Tracer.TraceActivity(a =>
        {
            // Keys are class names. Collisions are only looked for among units that share a class
            // name, so the same namespace with different class names is left alone.
            Dictionary<string, IList<IFileCompilationUnit>> compilationUnitsGroupedByClassName = new Dictionary<string, IList<IFileCompilationUnit>>();
            foreach (IWorkflowDocument workflowDocument in mapperEntries)
            {
                string className = workflowDocument.ClassName;

                if (!compilationUnitsGroupedByClassName.ContainsKey(className))
                    compilationUnitsGroupedByClassName[className] = new List<IFileCompilationUnit>();

                // Units are created in mapperEntries order and keep that order within their
                // class-name group.
                compilationUnitsGroupedByClassName[className].Add(new FileCompilationUnit(workflowDocument, GetCompileStatus(workflowDocument)));
            }

            foreach ((string _, IList<IFileCompilationUnit> wfUnits) in compilationUnitsGroupedByClassName)
            {
                // A single unit under a class name cannot collide, so the grouping below is
                // skipped.
                if (wfUnits.Count <= 1)
                    continue;
                // Every member of a colliding namespace group is renamed, including the first. For
                // example, two "Main" units both resolved to "Proj" become "Proj_" plus the first
                // 8 characters of the SHA-256 hash of each unit's OriginalNamespaceName.
                foreach (var wf in wfUnits.GroupBy(wf => wf.ResolvedNamespaceName)
                             .Where(v => v.Count() > 1)
                             .SelectMany(f => f))
                {
                    var hash = HashUtils.ComputeSHA256Hash(wf.OriginalNamespaceName).Substring(0, 8);
                    wf.ResolvedNamespaceName = $"{wf.ResolvedNamespaceName}_{hash}";
                }
            }

            // SelectMany is deferred and yields the same unit objects held in the lists. The loop
            // below and the ProjectCompilationUnit constructor therefore see the renamed
            // namespaces and the XmlNamespacePart changes.
            var workflowsFileCompilationUnit = compilationUnitsGroupedByClassName.Values.SelectMany(x => x);

            foreach (IFileCompilationUnit fileCompilationUnit in workflowsFileCompilationUnit)
            {
                // Only files in a subfolder of the project directory, or outside it, get
                // XmlNamespacePart set. Files directly in ProjectDirectory keep their existing
                // value.
                if (!IsFileCompilationUnitRelativeToProjectDirectory(fileCompilationUnit))
                    fileCompilationUnit.XmlNamespacePart = fileCompilationUnit.ResolvedNamespaceName;
            }

            return new ProjectCompilationUnit(workflowsFileCompilationUnit);

            CompileActions GetCompileStatus(IWorkflowDocument workflowDocument)
            {
                CompileActions compileActions = CompileActions.Mapper;
                // Mapper is always set. Compile is OR-ed in as a second flag, so a compiled
                // workflow carries both.
                if (IsWorkflowDocumentPresentInWorkflowsToCompile(workflowDocument)) compileActions |= CompileActions.Compile;

                return compileActions;
            }

            bool IsWorkflowDocumentPresentInWorkflowsToCompile(IWorkflowDocument workflowDocument)
            {
                // Linear scan over workflowsToCompile for every mapper entry, comparing absolute
                // paths ordinally and ignoring case.
                return workflowsToCompile.Any(w => string.Equals(w.DocumentAbsolutePath, workflowDocument.DocumentAbsolutePath, StringComparison.OrdinalIgnoreCase));
            }

            bool IsFileCompilationUnitRelativeToProjectDirectory(IFileCompilationUnit fileCompilationUnit)
            {
                // Compares the file's parent directory string with ProjectDirectory, ignoring
                // case, so a file nested one folder deeper does not match.
                return string.Equals(Path.GetDirectoryName(fileCompilationUnit.AbsoluteFilePath), CompilationOptions.ProjectDirectory, StringComparison.OrdinalIgnoreCase);
            }
        }, method: nameof(GenerateProjectCompilationUnit));
}
