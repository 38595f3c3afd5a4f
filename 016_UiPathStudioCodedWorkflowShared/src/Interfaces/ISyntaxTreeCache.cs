/*
 * Returns Roslyn syntax nodes for one file path, for several paths, or for raw source code.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ISyntaxTreeCache
{
    SyntaxNode GetSyntaxTree(string filePath);
    IEnumerable<SyntaxNode> GetSyntaxTrees(IEnumerable<string> filePaths);
    SyntaxNode GetSyntaxTreeFromCode(string sourceCode);
}
