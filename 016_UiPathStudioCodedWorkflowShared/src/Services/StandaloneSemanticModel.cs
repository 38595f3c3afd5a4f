/*
 * Builds a Roslyn compilation over a set of C# sources and wraps one semantic model per file path
 * in a StandaloneTypeLookupService. Metadata references come from the injected project reference
 * provider when it yields one. Otherwise they come from the given assembly paths plus the
 * assemblies loaded in the current app domain. The path-based Build reads and parses files from
 * disk, then hands off to the source-file Build.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services.LoadContext;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;

using Microsoft.CodeAnalysis.Text;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class StandaloneSemanticModel : IStandaloneSemanticModel<StandaloneTypeLookupService>
{
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Optional filter; when null, every loaded assembly is kept, since a null invoke result is
    /// never equal to true.
    /// </summary>
    private readonly Func<Assembly, bool> _isDiscardedJitAssembly;

    /// <summary>
    /// The factory runs once, on first use of Value inside Build, and that result is reused by
    /// every later build.
    /// </summary>
    private Lazy<IProjectAssembliesReferenceProvider> _referenceProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="StandaloneSemanticModel"/> class.
    /// </summary>
    public StandaloneSemanticModel(IFileSystem fileSystem,
                                   Func<IProjectAssembliesReferenceProvider> referenceProvider,
                                   Func<Assembly, bool>? isDiscardedJitAssembly = null)
    {
        _fileSystem = fileSystem;
        _referenceProvider = new(referenceProvider);
        _isDiscardedJitAssembly = isDiscardedJitAssembly;
    }

    public StandaloneTypeLookupService Build(IEnumerable<CodeSourceFile> files, IEnumerable<string> assemblies)
    {
        try
        {
            var syntaxTrees = files.Select(x => x.RootSyntaxNode.SyntaxTree.WithFilePath(x.FilePath)).ToList();
            // Only a null provider result falls back to the path-based references built from the
            // assemblies argument.
            var permittedMetadataReferences = _referenceProvider.Value != null ? _referenceProvider.Value.GetProjectAssembliesReferences(true) : BuildReferences(assemblies);
            var compilation = CSharpCompilation.Create(
                "AnalysisCompilation",
                syntaxTrees: syntaxTrees,
                references: permittedMetadataReferences,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, metadataReferenceResolver: ExternalMetadataReferenceResolver.Default));

            // The true argument tells Roslyn to ignore accessibility. Two trees with the same file
            // path make ToDictionary throw; the catch then returns a service with an empty
            // dictionary, whose IsReady is false.
            var semanticModels = syntaxTrees.Select((SyntaxTree tree) => (tree, compilation.GetSemanticModel(tree, true)))
                .ToDictionary((kvp) => kvp.Item2.SyntaxTree.FilePath, (kvp) => kvp.Item2);
            return new(semanticModels);
        }
        catch (Exception ex)
        {
            ex.Trace();
            return new(new());
        }
    }

    /// <summary>
    /// Paths absent from the injected file system are skipped, while the assembly of typeof(object)
    /// is always added.
    /// </summary>
    private List<PortableExecutableReference> BuildReferences(IEnumerable<string> assemblies)
    {
        // add permanent assemblies
        var references = GetAssemblies(assemblies)
            .Where(x => _fileSystem.File.Exists(x))
            .Select(MetadataReferenceCache.Default.GetMetadata)
            .ToList();

        // add object assembly
        references.Add(MetadataReferenceCache.Default.GetMetadata(typeof(object).Assembly.Location));
        return references;
    }

    public StandaloneTypeLookupService? Build(string[] filePaths, string[] assemblies)
    {
        try
        {
            var sourceFiles = filePaths.Select(filePath =>
            {
                // Reads through the static File API rather than the injected file system.
                var syntaxTree = CSharpSyntaxTree.ParseText(File.ReadAllText(filePath)).WithFilePath(filePath);
                return new CodeSourceFile(filePath, syntaxTree.GetRoot());
            }).ToArray();
            // The assembly set is expanded here and again in BuildReferences; the second union
            // adds nothing new.
            return Build(sourceFiles, GetAssemblies(assemblies));
        }
        catch (Exception ex)
        {
            ex.Trace();
            // Unlike the other overload, a failure here yields null rather than an empty service.
            return null;
        }
    }

    private IEnumerable<string> GetAssemblies(IEnumerable<string> assemblies)
    {
        var domainAssemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => _isDiscardedJitAssembly?.Invoke(a) != true).Select(x => x.Location);
        // Union and ToHashSet drop duplicate paths, and paths not present on disk are removed.
        return assemblies.Union(domainAssemblies).Where(File.Exists).ToHashSet();
    }
}
