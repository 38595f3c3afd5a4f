/*
 * Rewrites project source files in place with Roslyn for C# and LINQ to XML for XAML. It swaps the
 * Workflow and TestCase attributes on a coded file's public method, and it carries the old project
 * namespace or assembly name over to the new one when a project is renamed. Both rename operations
 * record each file's original text in a dictionary before or after rewriting it. When any
 * exception occurs, every recorded file is written back, and each restoring write is retried up to
 * five more times, 5 ms apart. Roslyn replacements copy the replaced node's leading and trailing
 * trivia so the surrounding formatting is kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Polly;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Shared;
using XAttribute = System.Xml.Linq.XAttribute;
using XElement = System.Xml.Linq.XElement;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

internal class CodedWorkflowParsingService : ICodedWorkflowConversionService, IReplaceNamespaceService
{
    private readonly IFileSystem _fileSystem;

    public CodedWorkflowParsingService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// When fileSystem is null, ReplaceAttribute creates a new real FileSystem instead of using the
    /// injected _fileSystem; the reverse conversion below does the same.
    /// </summary>
    public void ConvertCodedTestCaseToWorkflow(string codedTestCasePath, IFileSystem? fileSystem = null)
    {
        ReplaceAttribute(codedTestCasePath, "TestCase",
            "Workflow", fileSystem);
    }

    public void ConvertCodedWorkflowToTestCase(string codedWorkflowPath, IFileSystem? fileSystem = null)
    {
        ReplaceAttribute(codedWorkflowPath, "Workflow",
            "TestCase", fileSystem);
    }

    /// <summary>
    /// Files in filesToReplace are rewritten wherever the old namespace appears as a root; files in
    /// filesToUpdate are changed only where the old namespace qualifies one of the known
    /// coded-workflow class names. The result reports success, or failure together with the
    /// exception after the rollback.
    /// </summary>
    public ReplaceNamespaceResult ReplaceNamespace(List<string> filesToReplace, List<string> filesToUpdate, string newProjectName, string oldProjectName)
    {
        // When the names are equal, no file is read or written.
        if (newProjectName == oldProjectName)
        {
            return new ReplaceNamespaceResult(true);
        }

        var entries = new Dictionary<string, string>();
        // Both names go through the same normalization, so the comparisons below match the
        // namespace form that appears in source.
        var oldNamespace = CodeSourceParseUtil.GenerateValidNamespace(oldProjectName);
        var newNamespace = CodeSourceParseUtil.GenerateValidNamespace(newProjectName);
        const string xamlNamespaceForImplementation =
            "TextExpression.NamespacesForImplementation";

        // The policy is used only by the rollback, not by the rewriting itself.
        var policy = Policy.Handle<Exception>().WaitAndRetry(5, _ => TimeSpan.FromMilliseconds(5));

        try
        {
            foreach (string file in filesToReplace)
            {
                // Files with neither a C# nor a workflow extension are skipped and are not
                // recorded.
                if (file.HasCSharpExtension())
                {
                    string fileText = _fileSystem.File.ReadAllText(file);
                    var result = ReplaceAllNamespaceOccurrences(fileText, oldNamespace, newNamespace);
                    _fileSystem.File.WriteAllText(file, result);
                    // Dictionary.Add throws on a path seen before, for example one listed in both
                    // lists, which sends control to the catch and rolls back every recorded file.
                    entries.Add(file, fileText);
                }
                else if (file.HasWorkflowExtension())
                {
                    string fileText = _fileSystem.File.ReadAllText(file);
                    XElement xml = XElement.Parse(fileText);
                    XNamespace defaultNamespace =
                        "http://schemas.microsoft.com/netfx/2009/xaml/activities";

                    // Only values under the TextExpression.NamespacesForImplementation element are
                    // checked: "Old.Sub" and "Old" qualify, while "OldX.Sub" does not, because a
                    // dot or an exact match is required.
                    foreach (var descendant in xml.Elements(defaultNamespace + xamlNamespaceForImplementation)
                                  .Descendants())
                    {
                        if (descendant.Value.StartsWith(oldNamespace + ".") || descendant.Value == oldNamespace)
                        {
                            descendant.Value = descendant.Value.ReplaceFirstN(oldNamespace, newNamespace, 1);
                        }
                    }

                    // Only attributes of the root element are examined. For example,
                    // "clr-namespace:Old.Models;assembly=X" and "clr-namespace:Old" match, while
                    // "clr-namespace:OldX" does not.
                    foreach (XAttribute attr in xml.Attributes().Where(x =>
                                 x.Value != null &&
                                 Regex.IsMatch(x.Value, $"^clr-namespace:{Regex.Escape(oldNamespace)}(\\.[^;]*)?(;|$)")))
                    {
                        attr.Value = attr.Value.ReplaceFirstN(oldNamespace, newNamespace, 1);
                    }

                    // The original text is recorded before File.Create truncates the file, so a
                    // failure during Save is still rolled back.
                    entries.Add(file, fileText);
                    using (var stream = _fileSystem.File.Create(file))
                    {
                        xml.Save(stream);
                    }
                }
            }

            // These files are parsed as C# whatever their extension.
            foreach (string file in filesToUpdate)
            {
                string fileText = _fileSystem.File.ReadAllText(file);
                var result = UpdateAllNamespaceOccurrences(fileText, oldNamespace, newNamespace);
                _fileSystem.File.WriteAllText(file, result);
                entries.Add(file, fileText);
            }
        }
        catch (Exception e)
        {
            // The rollback restores only files that were recorded, so a file whose write failed
            // before it was recorded stays as it is.
            foreach (var entry in entries)
                policy.Execute(() => _fileSystem.File.WriteAllText(entry.Key, entry.Value));
            return new ReplaceNamespaceResult(false, e);
        }

        return new ReplaceNamespaceResult(true);
    }

    /// <summary>
    /// Runs two passes. The first pass targets name nodes that are using targets, file-scoped
    /// namespace names, names of outermost namespace declarations, or the left part of a qualified
    /// name, and only when their text equals the old namespace exactly. In "using Old.Sub;", the
    /// Left node "Old" is replaced, giving "using New.Sub;". Names of nested namespace declarations
    /// are not replaced by that rule. The second pass turns expressions such as Old.Helper.Run()
    /// into New.Helper.Run().
    /// </summary>
    private static string ReplaceAllNamespaceOccurrences(string fileContent, string oldNamespace, string newNamespace)
    {
        var newNodeSyntax = SyntaxFactory.ParseName(newNamespace);

        var tree = CSharpSyntaxTree.ParseText(fileContent);
        var root = tree.GetCompilationUnitRoot();

        // Replace the found nodes to
        // correspond with a specific case
        var newRoot = root
            .ReplaceNodes(
                root.DescendantNodes()
                    .OfType<NameSyntax>()
                    .Where(node =>
                        node.Parent is UsingDirectiveSyntax ||
                        node.Parent is FileScopedNamespaceDeclarationSyntax ||
                        node.Parent is NamespaceDeclarationSyntax &&
                        node.Parent?.Parent is not NamespaceDeclarationSyntax ||
                        node.Parent is QualifiedNameSyntax qualName && node == qualName.Left
                            ? node
                                .ToString() ==
                              oldNamespace
                            : false),
                (node, _) => newNodeSyntax
                    .WithLeadingTrivia(node.GetLeadingTrivia())
                    .WithTrailingTrivia(node.GetTrailingTrivia()));

        newRoot = newRoot
            .ReplaceNodes(
                newRoot.DescendantNodes()
                    .OfType<MemberAccessExpressionSyntax>().Where(node => node.Expression.ToString() == oldNamespace),
                (node, _) => node.WithExpression(
                        SyntaxFactory.ParseExpression(newNamespace))
                    .WithLeadingTrivia(node.Expression.GetLeadingTrivia())
                    .WithTrailingTrivia(node.Expression.GetTrailingTrivia()));

        return newRoot.ToFullString();
    }

    /// <summary>
    /// Narrower than ReplaceAllNamespaceOccurrences: a qualifier is rewritten only when the name
    /// right after it is in GetCodedWorkflowsClassNames. For example, "Old.CodedWorkflow" becomes
    /// "New.CodedWorkflow", while "Old.Other" is left unchanged.
    /// </summary>
    private static string UpdateAllNamespaceOccurrences(string fileContent, string oldNamespace, string newNamespace)
    {
        var newNodeSyntax = SyntaxFactory.ParseName(newNamespace);

        var tree = CSharpSyntaxTree.ParseText(fileContent);
        var root = tree.GetCompilationUnitRoot();

        // Replace the found nodes to
        // correspond with a specific case
        var newRoot = root
            .ReplaceNodes(
                root.DescendantNodes()
                    .OfType<NameSyntax>()
                    .Where(node => node.Parent is QualifiedNameSyntax qualName && node == qualName.Left &&
                                   GetCodedWorkflowsClassNames().Contains(qualName.Right.ToString()) &&
                                   node.ToString() == oldNamespace),
                (node, _) => newNodeSyntax
                    .WithLeadingTrivia(node.GetLeadingTrivia())
                    .WithTrailingTrivia(node.GetTrailingTrivia()));

        newRoot = newRoot
            .ReplaceNodes(
                newRoot.DescendantNodes()
                    .OfType<MemberAccessExpressionSyntax>().Where(node =>
                        node.Expression.ToString() == oldNamespace &&
                        GetCodedWorkflowsClassNames().Contains(node.Name.ToString())),
                (node, _) => node.WithExpression(
                        SyntaxFactory.ParseExpression(newNamespace))
                    .WithLeadingTrivia(node.Expression.GetLeadingTrivia())
                    .WithTrailingTrivia(node.Expression.GetTrailingTrivia()))
            .AddUsings(SyntaxFactory.UsingDirective(newNodeSyntax)
                .NormalizeWhitespace(indentation: "    ", eol: "\r\n")
                .WithTrailingTrivia(SyntaxFactory.CarriageReturnLineFeed));

        return newRoot.ToFullString();
    }

    /// <summary>
    /// Rewrites each XAML file's assembly references from the old generated assembly name to the
    /// new one. On failure it rolls back every recorded file and returns without reporting the
    /// error.
    /// </summary>
    public void ReplaceAssemblyReferences(List<string> xamlFiles, string oldProjectName, string newProjectName)
    {
        var policy = Policy.Handle<Exception>().WaitAndRetry(5, _ => TimeSpan.FromMilliseconds(5));

        const string xamlNamespaceForImplementation =
            "TextExpression.ReferencesForImplementation";
        string oldAssembly = JITUtilities.GenerateAssemblyName(oldProjectName);
        string newAssembly = JITUtilities.GenerateAssemblyName(newProjectName);
        // The pattern is not anchored at the end, so it matches any value containing ";assembly="
        // directly followed by the old name. The string.Replace below then changes every
        // occurrence of the old name in that value, including any inside the clr-namespace part.
        var assemblyRegex =
            new Regex(".*;assembly=" + Regex.Escape(oldAssembly));

        Dictionary<string, string> entries = new Dictionary<string, string>();

        try
        {
            foreach (string file in xamlFiles)
            {
                string fileText = _fileSystem.File.ReadAllText(file);
                // The text is recorded before parsing, so a file whose XML fails to parse or save
                // is rolled back too. The indexer means a repeated path overwrites its entry
                // instead of throwing.
                entries[file] = fileText;
                XElement xml = XElement.Parse(fileText);
                XNamespace defaultNamespace =
                    "http://schemas.microsoft.com/netfx/2009/xaml/activities";
                // Only entries whose whole value equals the old assembly name are changed.
                foreach (var descendant in xml.Elements(defaultNamespace + xamlNamespaceForImplementation)
                              .Descendants().Where(a => a.Value == oldAssembly))
                {
                    descendant.Value = newAssembly;
                }

                foreach (XAttribute attr in xml.Attributes().Where(x => assemblyRegex.IsMatch(x.Value)))
                {
                    attr.Value = attr.Value.Replace(oldAssembly, newAssembly);
                }

                // File.Create truncates the file, and the content is re-serialized by
                // XElement.Save, so the written text can differ in layout from the input.
                using (var stream = _fileSystem.File.Create(file))
                {
                    xml.Save(stream);
                }
            }
        }
        catch (Exception)
        {
            foreach (var entry in entries)
                policy.Execute(() => _fileSystem.File.WriteAllText(entry.Key, entry.Value));
        }
    }

    /// <summary>
    /// Throws when the file is missing, and returns without writing when the file has no public
    /// class. The method found is the first public method in the whole tree that carries the old
    /// attribute, not necessarily one inside that class. The new attribute is a bare identifier, so
    /// arguments are dropped: [TestCase(1)] becomes [Workflow].
    /// </summary>
    private static void ReplaceAttribute(string filePath, string oldAttributeName, string newAttributeName, IFileSystem? fileSystem)
    {
        fileSystem = fileSystem ?? new FileSystem();

        if (!fileSystem.File.Exists(filePath))
        {
            throw new ArgumentException(nameof(filePath));
        }

        var fileText = fileSystem.File.ReadAllText(filePath);
        var tree = CSharpSyntaxTree.ParseText(fileText);
        var root = tree.GetRoot();

        var declaration = root.DescendantNodes()
                  .OfType<ClassDeclarationSyntax>()
                  .FirstOrDefault(m => m.Modifiers.Any(SyntaxKind.PublicKeyword));

        if (declaration == null)
        {
            return;
        }

        var method = root.DescendantNodes()
        .OfType<MethodDeclarationSyntax>()
        .FirstOrDefault(m => m.Modifiers.Any(SyntaxKind.PublicKeyword)
               && m.AttributeLists.SelectMany(al => al.Attributes).Any(attr => IsAttributeEqual(attr.Name.ToString(), oldAttributeName)));

        var workflowAttributeList = method?.AttributeLists.FirstOrDefault(al =>
            al.Attributes.Any(a => IsAttributeEqual(a.Name.ToString(), oldAttributeName)));
        if (workflowAttributeList == null)
        {
            return;
        }

        var workflowAttribute =
            workflowAttributeList.Attributes.FirstOrDefault(a => IsAttributeEqual(a.Name.ToString(), oldAttributeName));
        if (workflowAttribute != null)
        {
            var testCaseAttribute = SyntaxFactory
                .Attribute(SyntaxFactory.IdentifierName(newAttributeName));
            var newAttributeList = workflowAttributeList.ReplaceNode(workflowAttribute, testCaseAttribute);
            root = root.ReplaceNode(workflowAttributeList, newAttributeList);
        }

        var newProjectText = root.ToFullString();
        fileSystem.File.WriteAllText(filePath, newProjectText);
    }

    /// <summary>
    /// The match is on the written name text, so "TestCase" and "TestCaseAttribute" match, while a
    /// qualified form such as "Ns.TestCase" does not.
    /// </summary>
    private static bool IsAttributeEqual(string fullyQualifiedAttributeName, string oldAttributeName)
    {
        return fullyQualifiedAttributeName == oldAttributeName ||
               fullyQualifiedAttributeName == oldAttributeName + "Attribute";
    }

    /// <summary>
    /// Type names whose qualifier UpdateAllNamespaceOccurrences rewrites.
    /// </summary>
    private static List<string> GetCodedWorkflowsClassNames()
        =>
        [
            "CodedWorkflow",
            "ObjectRepository",
            "WorkflowRunnerService",
            "ConnectionsManager",
            "ConnectionsFactory",
        ];
}
