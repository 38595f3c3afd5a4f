using System.Collections.Concurrent;
using System.IO.Abstractions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Plugin.Workflow.CodedWorkflows.Models;
using UiPath.Studio.Shared.Extensions;
using UiPath.Studio.Shared.Utilities;
using UiPath.NuGet;
using UiPath.Shared;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.Jit;

internal class DesignTimeCodeBuilderService(
    IFileSystem fileSystem,
    ICodedWorkflowFileSystemService codedWorkflowFileSystemService,
    ISyntaxTreeCache syntaxTreeCacheWithTimestamp,
    ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService) : IDesignTimeCodeBuilderService
{
    private ConcurrentDictionary<string, ConcurrentDictionary<string, SourceSyntaxTree>> _syntaxTreeCache { get; set; } = new(PathComparer.OrdinalIgnoreCase);

    public (IEnumerable<SourceSyntaxTree> syntaxTrees, int? cacheVersion) GetSyntaxTrees(
        string projectDirectory, string projectName)
    {
        EnsureProjectDirectoryInitialized(projectDirectory);

        var codeFiles = codedWorkflowFileSystemService.GetAllProjectFiles(projectDirectory, "*.cs").ToList();

        _ = codeFiles.Remove(codedWorkflowDirectoryProviderService.GetExtensionsRunWorkflowPath(projectDirectory));
        var syntaxTrees = new ConcurrentBag<SourceSyntaxTree>();

        var internalGeneratedFiles = codedWorkflowFileSystemService.GetInternalGeneratedCompilableFiles(projectDirectory);
        if (!codeFiles.Any() || codeFiles.Count == 1 && codeFiles.All(internalGeneratedFiles.Contains))
        {
            // No code to build
            return (null, null);
        }

        var roots = syntaxTreeCacheWithTimestamp.GetSyntaxTrees(codeFiles);
        var projectDirectoryCache = _syntaxTreeCache[projectDirectory];
        Parallel.ForEach(roots, source =>
        {
            if (projectDirectoryCache.TryGetValue(source.SyntaxTree.FilePath, out var tree) && !tree.IsDirty)
            {
                syntaxTrees.Add(tree);
                return;
            }

            var (syntaxTree, workflowBodyHash) = PruneSyntaxTree(source);
            var prunedTree = new SourceSyntaxTree(source.SyntaxTree.FilePath, false, workflowBodyHash, syntaxTree);
            _ = projectDirectoryCache.TryAdd(source.SyntaxTree.FilePath, prunedTree);
            syntaxTrees.Add(prunedTree);
        });

        var mockedTrees = MockTemporaryFiles(projectDirectoryCache, projectDirectory, projectName);
        
        var ordered = syntaxTrees.OrderBy(r => r.Path).Concat(mockedTrees);

        var hashCode = 0;
        foreach (var syntaxTree in ordered)
        {
            hashCode = hashCode.Combine(syntaxTree.DesignCodeHash);
        }
        
        return (ordered, hashCode);
    }

    private IList<SourceSyntaxTree> MockTemporaryFiles(IDictionary<string, SourceSyntaxTree> cache, string projectDirectory, string projectName)
    {
        var filesToMock = codedWorkflowFileSystemService.GetMockGeneratedCompilableFiles(projectDirectory, projectName);

        var tempFiles = new List<SourceSyntaxTree>();
        foreach (var mockFilePathAndContent in filesToMock)
        {
            var isAlwaysMockedAnew = mockFilePathAndContent.Key.StartsWith("mock");
            if (!cache.ContainsKey(mockFilePathAndContent.Key) || isAlwaysMockedAnew)
            {
                var root = syntaxTreeCacheWithTimestamp.GetSyntaxTreeFromCode(mockFilePathAndContent.Value);
                cache[mockFilePathAndContent.Key] = new SourceSyntaxTree(mockFilePathAndContent.Key, !isAlwaysMockedAnew, 0, root.SyntaxTree);
                tempFiles.Add(cache[mockFilePathAndContent.Key]);
            }
        }

        return tempFiles;
    }

    public void Initialize(string projectDirectory, string projectName)
    {
        var codeFiles = codedWorkflowFileSystemService.GetAllProjectFiles(projectDirectory, "*.cs").ToList();

        _ = codeFiles.Remove(codedWorkflowDirectoryProviderService.GetExtensionsRunWorkflowPath(projectDirectory));
        EnsureProjectDirectoryInitialized(projectDirectory);


        var roots = syntaxTreeCacheWithTimestamp.GetSyntaxTrees(codeFiles.Where(f => fileSystem.Path.IsPathRooted(f)));
        foreach (var root in roots)
        {
            var (syntaxTree, workflowBodyHash) = PruneSyntaxTree(root);
            var prunedTree = new SourceSyntaxTree(root.SyntaxTree.FilePath, false, workflowBodyHash, syntaxTree);
            _ = _syntaxTreeCache[projectDirectory].TryAdd(root.SyntaxTree.FilePath, prunedTree);
        }

        _ = MockTemporaryFiles(_syntaxTreeCache[projectDirectory], projectDirectory, projectName);
    }

    public bool IsIncludedInCompilation(string projectDirectory, string sourcePath)
    {
        EnsureProjectDirectoryInitialized(projectDirectory);
        return _syntaxTreeCache[projectDirectory].ContainsKey(sourcePath);
    }

    public bool Remove(string projectDirectory, string sourcePath)
    {
        EnsureProjectDirectoryInitialized(projectDirectory);
        return _syntaxTreeCache[projectDirectory].TryRemove(sourcePath, out _);
    }

    public bool Add(string projectDirectory, string sourcePath)
    {
        EnsureProjectDirectoryInitialized(projectDirectory);
        return _syntaxTreeCache[projectDirectory].TryAdd(sourcePath, new SourceSyntaxTree(sourcePath));
    }

    public bool MarkDirty(string projectDirectory, string sourcePath)
    {
        EnsureProjectDirectoryInitialized(projectDirectory);
        
        if (_syntaxTreeCache[projectDirectory].TryGetValue(sourcePath, out var tree))
        {
            tree.IsDirty = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes SyntaxNodes from the syntax tree meant for runtime due to issues that might arise from preliminary steps.
    /// Having a coherent tree with no syntactic issues early onactually helps the syntax tree walkers
    /// to efficiently visit and prepare the nodes that are required. Right now, we manually discard workflow
    /// bodies in place by replacing it with a custom Nop node. A more consistent approach would be to discard
    /// bodies of nodes what we know will get trimmed (for example, as a preliminary step
    /// we look at all the workflows and decide which ones can be removed based on the tree shaking algorithm)
    /// and replace each eligible body with an empty Nop node. Revert back and help the syntax tree visitor to
    /// be more efficient during that step.
    /// </summary>
    private (SyntaxTree SyntaxTree, int Hash) PruneSyntaxTree(SyntaxNode root)
    {
        try
        {
            var pruner = new Pruner();
            var newSyntaxTree = pruner.Visit(root).ToFullString();
            var hash = CodeFileHasher.HashCodeFileContent(newSyntaxTree);
            var parsedTree = CSharpSyntaxTree.ParseText(newSyntaxTree, path: root.SyntaxTree.FilePath);

            return new ValueTuple<SyntaxTree, int>(parsedTree, hash);
        }
        catch (Exception e)
        {
            // Log in case we couldn't Prune, otherwise we would NEVER know due to using Parallel.Foreach with no exception post-handling
            e.Trace();
        }

        // This is an unfortunate default return. Discarded method bodies outside of objectrepository
        // sometimes only happens within Validate or due to secondary compilations
        // at which point the false positive causes the trees to be processed with bodies
        return (root.SyntaxTree, 0);
    }

    private void EnsureProjectDirectoryInitialized(string projectDirectory)
    {
        _ = !_syntaxTreeCache.ContainsKey(projectDirectory) && _syntaxTreeCache.TryAdd(projectDirectory, new ConcurrentDictionary<string, SourceSyntaxTree>());
    }
}
