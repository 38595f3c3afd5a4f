/*
 * Finds which workflows coded C# files depend on, by reading project.json for coded entry points
 * and test cases and then scanning Roslyn syntax trees. Test case .cs files are split from the
 * other .cs entry points. For each test case, the entry method's RunWorkflow-family calls plus
 * calls through a workflows member form its dependency set. Those workflows calls are resolved
 * against an extensions file whose path comes from the directory provider. GetDependencies applies
 * the same invocation scan to every method of a given source, plus [WorkflowDependency] attribute
 * literals.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.CodedWorkflows.Utils;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Shared.Services;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class CodedWorkflowDiscoveryService : ICodedWorkflowDiscoveryService
{
    private static string _projectMetadataFile = "project.json";

    /// <summary>
    /// Both the short attribute name and the full name ending in Attribute are matched, since C#
    /// source may use either form.
    /// </summary>
    private static readonly string[] WorkflowDependencyAttributeTypes = ["WorkflowDependency", nameof(UiPath.CodedWorkflows.WorkflowDependencyAttribute)];
    /// <summary>
    /// Compared with the name returned by GetInvokedMethodName to decide whether an invocation runs
    /// another workflow.
    /// </summary>
    private static readonly string[] RunWorkflowMethodNames = ["RunWorkflow", "RunWorkflowAsync", "this.RunWorkflow", "this.RunWorkflowAsync"];

    private readonly IFileSystem _fileSystem;
    private readonly ICodedWorkflowDirectoryProviderService _workflowDirectoryProviderService;
    /// <summary>
    /// The cache is obtained from this factory at each lookup rather than captured once.
    /// </summary>
    private readonly Func<ISyntaxTreeCache> _cacheSyntaxTree;
    private readonly WorkflowProjectRepository _workflowProjectRepository;

    public CodedWorkflowDiscoveryService(
        IFileSystem fileSystem,
        ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService,
        Func<ISyntaxTreeCache> cacheSyntaxTree)
    {
        _fileSystem = fileSystem;
        _cacheSyntaxTree = cacheSyntaxTree;
        _workflowProjectRepository = new WorkflowProjectRepository(new FileSystemServiceAdapter(_fileSystem));
        _workflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
    }

    /// <summary>
    /// Returns a map from each test case file, relative to the project directory, to the set of
    /// workflow names it runs; a null or empty queriedFiles means all test cases. Any exception is
    /// traced and the entries gathered so far are returned.
    /// </summary>
    public Dictionary<string, HashSet<string>> GetInvokedCodedWorkflowsByTestCase(string projectDirectory, IReadOnlyCollection<string> queriedFiles = null)
    {

        var result = new Dictionary<string, HashSet<string>>();

        if (queriedFiles == null)
        {
            queriedFiles = Enumerable.Empty<string>().ToList().AsReadOnly();
        }

        try
        {
            var codedFiles = GetAllCodedFiles(projectDirectory).TestCaseFiles;

            if (queriedFiles.Count > 0)
            {
                // The test case paths here are absolute, so queried paths must be absolute and
                // spelled the same to survive the intersection.
                codedFiles.IntersectWith(queriedFiles.ToHashSet());
            }
            foreach (var file in codedFiles ?? Enumerable.Empty<string>().ToHashSet())
            {
                var root = _cacheSyntaxTree.Invoke().GetSyntaxTree(file);
                if (root is null)
                {
                    continue;
                }
                // A file without a public class is skipped before its entry method is looked up.
                var hasValidTestCase = root.DescendantNodes().OfType<ClassDeclarationSyntax>()
                    .FirstOrDefault(m => m.Modifiers.Any(SyntaxKind.PublicKeyword)) is not null;
                if (!hasValidTestCase)
                {
                    continue;
                }

                var methodSyntax = root.GetTestCaseEntrypointMethod();

                // file is most likely not a test case file
                if (methodSyntax is null)
                {
                    continue;
                }

                // An invocation whose first argument is not a literal contributes an empty string,
                // so the set can contain "" for an unresolved target.
                var invokedWorkflows = FindWorkflowInvocations(methodSyntax).ToHashSet();

                var dependencyFromExtension = GetDependencyFromExtension(root, projectDirectory);
                result.Add(file.MakeRelative(projectDirectory), invokedWorkflows.Union(dependencyFromExtension).ToHashSet());
            }
        }
        catch (Exception e)
        {
            e.Trace();
        }

        return result;
    }

    public IEnumerable<string> GetAllCodedWorkflowFiles(string projectDirectory, bool asRelativePath = false)
    {
        var result = GetAllCodedFiles(projectDirectory, asRelativePath);
        return result.SourceFiles;
    }

    /// <summary>
    /// Paths are returned as stored in project.json when asRelativePath is true, otherwise made
    /// absolute against projectDirectory.
    /// </summary>
    protected (HashSet<string> SourceFiles, HashSet<string> TestCaseFiles) GetAllCodedFiles(string projectDirectory, bool asRelativePath = false)
    {
        (HashSet<string> SourceFiles, HashSet<string> TestCaseFiles) result = GetAllCodedWorkflowFilesInternal(projectDirectory);
        var sourceFiles = result.SourceFiles;
        var testCaseFiles = result.TestCaseFiles;

        if (asRelativePath)
        {
            return (sourceFiles, testCaseFiles);
        }

        return
            (
                sourceFiles.Select(x => x.MakeAbsolute(projectDirectory)).ToHashSet(),
                testCaseFiles.Select(x => x.MakeAbsolute(projectDirectory)).ToHashSet()
            );
    }

    /// <summary>
    /// Scans only the method's block body; an expression-bodied method has a null Body and yields
    /// an empty list. Each RunWorkflow-family call adds its first-argument literal, e.g.
    /// RunWorkflow("Login") adds "Login", while RunWorkflow(path) adds an empty string.
    /// </summary>
    static List<string> FindWorkflowInvocations(MethodDeclarationSyntax methodSyntax)
    {
        var workflowInvocations = new List<string>();

        var bodySyntax = methodSyntax?.Body;
        if (bodySyntax is null)
        {
            return workflowInvocations;
        }

        foreach (var node in bodySyntax.DescendantNodes())
        {
            if (node is not InvocationExpressionSyntax invocation)
            {
                continue;
            }

            var methodName = GetInvokedMethodName(invocation);
            if (!RunWorkflowMethodNames.Contains(methodName))
            {
                continue;
            }

            var firstArgument = invocation.ArgumentList.Arguments.FirstOrDefault();
            if (firstArgument?.Expression is LiteralExpressionSyntax stringLiteral)
            {
                var workflowName = stringLiteral.Token.ValueText;
                workflowInvocations.Add(workflowName);
                continue;
            }

            workflowInvocations.Add(string.Empty);
        }

        return workflowInvocations;
    }

    /// <summary>
    /// For Foo() returns "Foo"; for this.RunWorkflow(...) or a.b.RunWorkflow(...) returns the
    /// rightmost name "RunWorkflow". Other forms, such as a bare generic name, return null, which
    /// matches no entry.
    /// </summary>
    private static string GetInvokedMethodName(InvocationExpressionSyntax invocation)
    {
        if (invocation.Expression is IdentifierNameSyntax identifierName)
        {
            return identifierName.Identifier.Text;
        }

        if (invocation.Expression is MemberAccessExpressionSyntax memberAccess)
        {
            return memberAccess.Name.Identifier.Text;
        }

        return null;
    }

    /// <summary>
    /// Returns an empty list for a null syntax root or a path without a C# extension. Results can
    /// repeat, because attribute values, invocation names and extension matches are concatenated
    /// without removing duplicates.
    /// </summary>
    public IEnumerable<string> GetDependencies(string projectDirectory, CodeSourceFile source)
    {
        var dependencyList = new List<string>();

        var root = source.RootSyntaxNode;
        if (root is null || !source.FilePath.HasCSharpExtension())
        {
            return dependencyList;
        }

        // methods annotated with [WorkflowDependency(...)]
        var workflowDependencyAttributeValues = root.DescendantNodes()
                        .OfType<MethodDeclarationSyntax>()
                        .SelectMany(m => m.AttributeLists.SelectMany(a => a.Attributes))
                        .Where(a => WorkflowDependencyAttributeTypes.Contains(a.Name.ToString()) && a.ArgumentList is not null)
                        .SelectMany(a => a.ArgumentList.Arguments)
                        .SelectMany(a => a.DescendantNodes().OfType<LiteralExpressionSyntax>())
                        .Select(l => l.Token.ValueText);

        foreach (var value in workflowDependencyAttributeValues)
        {
            dependencyList.Add(value);
        }

        // methods in the body of any method with RunWorkflow / RunWorkflowAsync invocations
        var methodDeclarations = root.GetMethodDeclarations();
        // A null result is tolerated, leaving only attribute and extension dependencies.
        if (methodDeclarations != null)
        {
            methodDeclarations.ForEach(m =>
            {
                dependencyList.AddRange(FindWorkflowInvocations(m));
            });
        }

        return dependencyList.Concat(GetDependencyFromExtension(root, projectDirectory));
    }

    /// <summary>
    /// Returns an empty list when the node is null, when no extensions path is provided, or when
    /// that file does not exist.
    /// </summary>
    private IList<string> GetDependencyFromExtension(SyntaxNode syntaxNode, string projectDirectory)
    {
        if (syntaxNode is null)
        {
            return [];
        }
        var extensionPath = _workflowDirectoryProviderService.GetExtensionsRunWorkflowPath(projectDirectory);
        if (extensionPath is null || !_fileSystem.File.Exists(extensionPath))
        {
            return [];
        }

        return ExtractDependencyFromExtensions(extensionPath, syntaxNode).ToList();
    }

    (HashSet<string> SourceFiles, HashSet<string> TestCaseFiles) GetAllCodedWorkflowFilesInternal(string projectDirectory)
    {
        // A missing project.json or a null parsed project gives two empty sets.
        var projectJsonPath = _fileSystem.Path.Combine(projectDirectory, _projectMetadataFile);
        (HashSet<string> SourceFiles, HashSet<string> TestCaseFiles) result = (Enumerable.Empty<string>().ToHashSet(), Enumerable.Empty<string>().ToHashSet());

        if (!_fileSystem.File.Exists(projectJsonPath))
        {
            return result;
        }
        var content = _fileSystem.File.ReadAllText(projectJsonPath);
        var project = _workflowProjectRepository.OpenProjectFromText(content, projectJsonPath, true);

        if (project == null)
        {
            return result;
        }

        // get the paths of the files that are test cases to exclude them from the source files
        var codedTestCase = project.DesignOptions.FileInfoCollection
            .OfType<UiPath.Project.ProjectData.Metadata.TestCaseFileInfo>()
            .Where(x => x.FileName.HasExtension(".cs"))
            .Select(x => x.FileName)
            .ToHashSet();

        // Source files are .cs entry points not among the test cases, so a file listed as both
        // counts only as a test case. Matching is on the raw path strings.
        var sourceFiles = project.EntryPoints
            .Where(x => x.FilePath.HasExtension(".cs") && !codedTestCase.Contains(x.FilePath))
            .Select(x => x.FilePath)
            .ToHashSet();

        return (sourceFiles, codedTestCase);
    }

    /// <summary>
    /// For each invocation in root such as workflows.X(...) or this.workflows.X(...), looks up X
    /// among the extension file's marked methods and adds the mapped workflow name. Unknown names
    /// are skipped and duplicates are kept.
    /// </summary>
    private IEnumerable<string> ExtractDependencyFromExtensions(string extensionPath, SyntaxNode root)
    {
        var dependencies = new List<string>();

        var extensionRoot = _cacheSyntaxTree.Invoke().GetSyntaxTree(extensionPath);

        if (extensionRoot is null)
        {
            return dependencies;
        }

        var methodDictionary = ExtractMethods(extensionRoot);
        var memberAccesses = root.DescendantNodes().OfType<InvocationExpressionSyntax>();

        foreach (var memberAccess in memberAccesses)
        {
            if (memberAccess.Expression is MemberAccessExpressionSyntax member)
            {
                if (!IsWorkflowsMemberAccess(member))
                {
                    continue;
                }

                var memberName = member.Name.Identifier.Text;

                if (!methodDictionary.TryGetValue(memberName, out var methodName))
                {
                    continue;
                }
                dependencies.Add(methodName);
            }
        }

        return dependencies;
    }

    /// <summary>
    /// Walks left through the chain and is true when it starts with workflows or this.workflows,
    /// e.g. workflows.Sub.Run(), and false for other.workflows.Run().
    /// </summary>
    private static bool IsWorkflowsMemberAccess(MemberAccessExpressionSyntax memberAccess)
    {
        if (memberAccess.Expression is IdentifierNameSyntax { Identifier.Text: "workflows" })
        {
            return true;
        }

        if (memberAccess.Expression is ThisExpressionSyntax)
        {
            return memberAccess.Name.Identifier.Text == "workflows";
        }

        if (memberAccess.Expression is MemberAccessExpressionSyntax nestedMemberAccess)
            return IsWorkflowsMemberAccess(nestedMemberAccess);

        return false;
    }

    /// <summary>
    /// Maps each non-static method name in the extensions file to the text after "Invokes the " in
    /// its leading trivia. Since . excludes newlines, the capture runs to the end of that line
    /// before trimming, e.g. a method Run preceded by "// Invokes the Login" maps Run to "Login".
    /// For overloads, TryAdd keeps the first.
    /// </summary>
    private static Dictionary<string, string> ExtractMethods(SyntaxNode root)
    {
        var methods = new Dictionary<string, string>();

        // Find all method declarations
        foreach (var method in root.DescendantNodes().OfType<MethodDeclarationSyntax>())
        {
            // skip static methods
            if (method.Modifiers.Any(SyntaxKind.StaticKeyword))
            {
                continue;
            }

            if (method.Identifier.Text == ".cctor")
            {
                continue;
            }

            if (method.Identifier.Text == ".ctor")
            {
                continue;
            }

            // A method without leading trivia cannot carry the marker comment.
            if (!method.HasLeadingTrivia)
            {
                continue;
            }

            var comment = method.GetLeadingTrivia().ToString();
            var match = Regex.Match(comment, "Invokes the (.+)");

            if (match.Success && match.Groups.Count > 1)
            {
                methods.TryAdd(method.Identifier.Text, match.Groups[1].Value.Trim());
            }
        }

        return methods;
    }

}
