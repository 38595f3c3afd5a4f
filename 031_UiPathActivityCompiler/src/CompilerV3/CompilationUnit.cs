/*
 * Wraps one workflow document as a compilation unit. Path, category, class name, visibility and
 * original namespace are read straight from the document, while the compile action and the two
 * namespace values are stored on the unit itself.
 */
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal class CompilationUnit : ICompilationUnit
    {
        protected readonly IWorkflowDocument _workflowDocument;

        public CompilationUnit(
            IWorkflowDocument workflowDocument,
            CompileActions compileAction)
        {
            _workflowDocument = workflowDocument;
            // Every dot becomes an underscore, so "My.Project" resolves to "My_Project". The
            // setter lets a later step overwrite this value.
            ResolvedNamespaceName = _workflowDocument.ClassNamespace.Replace('.', '_');
            CompileAction = compileAction;
        }

        public string AbsoluteFilePath => _workflowDocument.DocumentAbsolutePath;

        public string Category => _workflowDocument.Category;

        public string ClassName => _workflowDocument.ClassName;

        public CompileActions CompileAction { get; }

        public bool IsPublic => _workflowDocument.IsPublic;

        public string OriginalNamespaceName => _workflowDocument.ClassNamespace;

        public string RelativeFilePath => _workflowDocument.RelativePath;

        public string ResolvedNamespaceName { get; set; }

        public string XmlNamespacePart { get; set; }
    }
}
