/*
 * Pairs a source file path with its parsed Roslyn syntax root.
 */
using Microsoft.CodeAnalysis;

namespace UiPath.WorkflowProcessor.Common.Preprocessing;

public record CodeSourceFile(string FilePath, SyntaxNode RootSyntaxNode);
