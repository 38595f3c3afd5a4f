/*
 * Turns one project's files into compiler inputs. Load parses a XAML workflow and derives
 * everything else from its path relative to the project folder: class name, namespace, category,
 * root xmlns declarations and Members arguments. TryGetCodeSourceFileDependencyTree walks breadth
 * first from one code file, following .xaml string literals and type names declared in other code
 * files. The project path and name are fixed at construction and used by both methods.
 */
using System.Xml;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.ActivityCompiler.Preprocessing;
using UiPath.ActivityCompiler.Properties;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.WorkflowProcessor.Common.Preprocessing
{
    /// <summary>
    /// Loads the workflow files of one project into WorkflowDocuments: the class a workflow compiles
    /// to is named after its file, in the project's namespace followed by its folders (as 029's library
    /// pack names the compiled types), its category the folder it lies in.
    /// </summary>
    public class WorkflowDocumentPreprocessor : IWorkflowDocumentPreprocessor
    {
        /// <summary>
        /// Has the same parameters as the constructor, so one preprocessor can be created per
        /// project.
        /// </summary>
        public delegate WorkflowDocumentPreprocessor Factory(string projectPath, string projectName);

        private readonly string _projectPath;
        private readonly string _projectName;

        public WorkflowDocumentPreprocessor(string projectPath, string projectName)
        {
            _projectPath = projectPath;
            _projectName = projectName;
        }

        public WorkflowDocument Load(ILoggingScope scope, string xamlFilePath, bool preserveWhitespace = true)
        {
            // A relative path is resolved against the project folder, and a rooted one is kept.
            // Both the log line and the load use the absolute result.
            var absolutePath = Path.GetFullPath(xamlFilePath, _projectPath);
            scope?.WriteLine(string.Format(Resources.WorkflowDocumentPreprocessor_Load_Loading_xaml, absolutePath));

            var document = new XmlDocument { PreserveWhitespace = preserveWhitespace };
            // A missing file or malformed XML throws from here; Load does not catch it.
            document.Load(absolutePath);
            var root = document.DocumentElement!;
            // For project "C:\P" and "C:\P\Flows\Main.xaml" this gives "Flows\Main.xaml", so
            // Category becomes "Flows". A file in the project root has an empty directory name and
            // gets a null Category.
            var relativePath = Path.GetRelativePath(_projectPath, absolutePath);

            var workflowDocument = new WorkflowDocument
            {
                DocumentAbsolutePath = absolutePath,
                DocumentPath = xamlFilePath,
                Document = document,
                RelativePath = relativePath,
                ClassName = GenerateClassUtils.ComputeClassName(relativePath),
                ClassNamespace = GenerateClassUtils.ComputeNamespace(relativePath, _projectName),
                Category = Path.GetDirectoryName(relativePath) is { Length: > 0 } folder ? folder : null,
                DocumentNamespaces = root.Attributes.Cast<XmlAttribute>()
                    .Where(a => a.Prefix == "xmlns" || a.Name == "xmlns")
                    .ToDictionary(a => a.Prefix == "xmlns" ? a.LocalName : string.Empty, a => a.Value),
                Arguments = root.SelectNodes("*[local-name()='Members']/*[local-name()='Property']")!.Cast<XmlElement>()
                    .Select(ToArgument).ToList(),
            };

            scope?.WriteLine(Resources.WorkflowDocumentPreprocessor_Load_Loading_xaml_completed);
            return workflowDocument;
        }

        /// <summary>
        /// The files a code source file needs compiled with it: the workflows its string literals
        /// name and the code source files declaring the types it names, followed through those
        /// files in turn. Stops at the first fault and returns what it found until then.
        /// </summary>
        public IEnumerable<string> TryGetCodeSourceFileDependencyTree(LoggingScope scope, string codeSourceFilePath,
            string projectPath, IDictionary<string, CodeSourceFile> codeSourceFiles)
        {
            var found = new List<string>();
            try
            {
                // Files are keyed by absolute path, compared case-insensitively. Two entries
                // resolving to the same path make ToDictionary throw, which the catch turns into
                // an empty result.
                var files = codeSourceFiles.Values.ToDictionary(f => Path.GetFullPath(f.FilePath, projectPath), StringComparer.OrdinalIgnoreCase);
                // Maps each declared type name (class, struct, interface, enum) to every file
                // declaring it. A name declared in several files pulls in all of them.
                var declaringFiles = files.Values
                    .SelectMany(f => f.RootSyntaxNode.DescendantNodes().OfType<BaseTypeDeclarationSyntax>().Select(t => (t.Identifier.Text, f.FilePath)))
                    .ToLookup(t => t.Text, t => t.FilePath);
                // The start file is marked as seen, so it is never reported as its own dependency.
                var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { Path.GetFullPath(codeSourceFilePath, projectPath) };
                var pending = new Queue<string>(seen);
                while (pending.TryDequeue(out var path))
                {
                    // Only code source files are scanned further. Workflow paths are enqueued but
                    // fall out here.
                    if (!files.TryGetValue(path, out var file)) continue;
                    var root = file.RootSyntaxNode;
                    // A string literal counts as a workflow only if it ends in ".xaml" and names a
                    // file that exists once resolved against the project path.
                    var workflows = root.DescendantTokens().Where(t => t.IsKind(SyntaxKind.StringLiteralToken))
                        .Select(t => t.ValueText)
                        .Where(text => text.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase) && File.Exists(Path.GetFullPath(text, projectPath)))
                        .Select(text => Path.GetFullPath(text, projectPath));
                    // Names are matched by text alone, so any simple name that equals a declared
                    // type name pulls in the declaring file. Names with no declaration give an
                    // empty lookup group.
                    var codeFiles = root.DescendantNodes().OfType<SimpleNameSyntax>().Select(n => n.Identifier.Text).Distinct()
                        .SelectMany(name => declaringFiles[name]);
                    foreach (var dependency in workflows.Concat(codeFiles))
                    {
                        // Deduplication is done by absolute path. The value recorded is the one
                        // produced: absolute for workflows, and each code file's FilePath as
                        // stored.
                        if (!seen.Add(Path.GetFullPath(dependency, projectPath))) continue;
                        found.Add(dependency);
                        pending.Enqueue(Path.GetFullPath(dependency, projectPath));
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the message is written, and the dependencies found before the fault are
                // still returned.
                scope?.WriteLine(exception.Message);
            }

            return found;
        }

        /// <summary>
        /// The interface's Load forwards to the public one, which returns the concrete
        /// WorkflowDocument.
        /// </summary>
        IWorkflowDocument IWorkflowDocumentPreprocessor.Load(ILoggingScope scope, string xamlFilePath, bool preserveWhitespace) =>
            Load(scope, xamlFilePath, preserveWhitespace);

        /// <summary>For example Type "InArgument(x:String)" gives Kind "InArgument" and XamlType "x:String".</summary>
        private static WorkflowArgument ToArgument(XmlElement property)
        {
            // For "InArgument(x:String)", open is 10, so Kind is "InArgument" and XamlType is the
            // text between the parentheses. A type with no '(' becomes Kind "Property" with the
            // whole type as XamlType.
            var type = property.GetAttribute("Type");
            var open = type.IndexOf('(');
            return new WorkflowArgument
            {
                Name = property.GetAttribute("Name"),
                Kind = open > 0 ? type[..open] : "Property",
                XamlType = open > 0 ? type[(open + 1)..type.LastIndexOf(')')] : type,
                XamlFullType = type,
            };
        }
    }
}
