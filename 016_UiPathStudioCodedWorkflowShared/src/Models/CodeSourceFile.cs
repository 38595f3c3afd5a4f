/*
 * Pairs a file path with the root of its parsed Roslyn syntax tree.
 */
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class CodeSourceFile(string filePath, SyntaxNode rootSyntaxNode)
{
    public string FilePath { get; } = filePath;
    public SyntaxNode RootSyntaxNode { get; } = rootSyntaxNode;
}
