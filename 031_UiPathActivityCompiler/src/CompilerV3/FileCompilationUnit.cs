/*
 * Extends the document-backed compilation unit with per-file generation results. It holds the
 * built activity, the generated code strings, activity metadata, assembly attribute text and view
 * model source, each filled in by a later pipeline step.
 */
using System.Collections.Generic;
using System.Activities;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class FileCompilationUnit : CompilationUnit, IFileCompilationUnit
    {
        public FileCompilationUnit(
            IWorkflowDocument workflowDocument,
            CompileActions compileAction) : base(workflowDocument, compileAction)
        {
        }

        public ActivityBuilder? ActivityBuilder { get; set; }
        public List<string> CodeItems { get; } = new List<string>();

        public ActivityInformationMetadata ActivityInformationMetadata { get; set; }

        public string? AssemblyAttributes { get; set; }

        public string? ViewModel { get; set; }
    }
}
