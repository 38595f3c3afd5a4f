/*
 * Record pairing a source file path with its Roslyn syntax tree, a dirty flag and a hash fixed at
 * construction.
 */
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.Plugin.Workflow.CodedWorkflows.Models;

public record SourceSyntaxTree
{
    public SourceSyntaxTree(string path, bool isDirty, int designCodeHash, SyntaxTree syntaxTree)
    {
        Path = path;
        IsDirty = isDirty;
        DesignCodeHash = designCodeHash;
        SyntaxTree = syntaxTree;
    }

    /// <summary>
    /// Path-only form starts dirty, with hash 0 and no tree.
    /// </summary>
    public SourceSyntaxTree(string path) : this(path, true, 0, null)
    {
    }

    public string Path { get; set; }

    public bool IsDirty { get; set; }

    public int DesignCodeHash { get; }

    public SyntaxTree SyntaxTree { get; set; }
}
