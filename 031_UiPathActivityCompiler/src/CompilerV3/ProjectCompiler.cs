/*
 * Holds the state and steps shared by the full and split compilers: per-workflow code settings,
 * the reference assembly set, and compiling syntax trees into an in-memory assembly. The
 * constructor captures the options and gets a C# compiler service. It also builds a
 * case-insensitive map from each project workflow's absolute path to its namespace and class name.
 * Reference assemblies are resolved lazily on the first compilation and reused by every later one.
 * Each subclass decides in Compile how workflows are grouped into assemblies.
 */
namespace UiPath.ActivityCompiler.CompilerV3;

using System;
using CompilationOptions = UiPath.ActivityCompiler.CompilationOptions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using UiPath.ActivityCompiler.CompilerV2;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Utils;

internal abstract class ProjectCompiler : IGenerateLibraryRequest, IProjectCompiler
{
    protected readonly IEnumerable<IWorkflowDocument> _workflowsToCompile;
    protected readonly CompilationOptions _compilationOptions;
    /// <summary>
    /// Created on first access; _compilerAssemblies reads it, so the repository is built before the
    /// reference list.
    /// </summary>
    protected readonly Lazy<ILibraryFactoryAssemblyRepository> _libraryFactoryAssemblyRepository;
    /// <summary>
    /// A Lazy&lt;T&gt; built from a factory delegate is thread-safe by default, so parallel callers
    /// of CompileSyntaxTrees compute the list once and share it.
    /// </summary>
    protected readonly Lazy<IEnumerable<System.Reflection.Assembly>> _compilerAssemblies;
    protected readonly ICompilerService _compilerService;

    public abstract bool IsSplitCompilation { get; }
    public abstract bool AddAssemblyHash { get; }
    public abstract IEnumerable<Tuple<string, MemoryStream>> Compile(LoggingScope loggingScope);

    protected ProjectCompiler(IEnumerable<IWorkflowDocument> projectWorkflows,
        IEnumerable<IWorkflowDocument> workflowsToCompile, CompilationOptions compilationOptions,
        IEnumerable<KeyValuePair<string, System.Reflection.Assembly>>? fixedAssemblies = null)
    {
        _workflowsToCompile = workflowsToCompile;
        _compilationOptions = compilationOptions;
        _libraryFactoryAssemblyRepository =
            new Lazy<ILibraryFactoryAssemblyRepository>(() => new LibraryFactoryAssemblyRepository(fixedAssemblies));
        _compilerAssemblies = new Lazy<IEnumerable<System.Reflection.Assembly>>(() => GetCompilerAssemblies(_libraryFactoryAssemblyRepository.Value));
        _compilerService = CompilerService.GetCompilerFor("C#");

        AssemblyVersion = CompilerUtils.GetVersion(_compilationOptions.Version).ToString();
        // Covers every project workflow, not only those being compiled. Keys compare ignoring
        // case, so ToDictionary throws if two documents have paths that differ only in case.
        PathsToClassNames = projectWorkflows
            .ToDictionary(d => d.DocumentAbsolutePath,
                d => new PathToClassNameEntry(d.ClassNamespace, d.ClassName),
                StringComparer.InvariantCultureIgnoreCase);
    }

    public string AssemblyVersion { get; private set; }

    public string? LibraryName => _compilationOptions.LibraryName;

    public Dictionary<string, PathToClassNameEntry> PathsToClassNames { get; private set; }

    public string OutputFolder => _compilationOptions.OutputFolder;

    public string TemporarySourceFilesFolder => _compilationOptions.TemporarySourceFilesFolder;

    /// <summary>
    /// Assumes PathToCompile is set; the null-forgiving operator only silences the warning, so a
    /// null value is returned as is.
    /// </summary>
    public string RootPath => _compilationOptions
        .PathToCompile!;

    protected string GetAssemblyFilePath(string assemblyName)
    {
        return Path.Combine(_compilationOptions.OutputFolder!, $"{assemblyName}.dll");
    }

    protected MemoryStream CompileSyntaxTrees(string assemblyName, IEnumerable<SyntaxTree> syntaxTrees, LoggingScope loggingScope)
    {
        // Dynamic assemblies are skipped, and references are made from the rest.
        var assemblies = _compilerAssemblies.Value
                .Where(a => !a.IsDynamic)
                .Select(System.Activities.References.GetReference)
                .ToArray();

        var assemblyCompilation = _compilerService.GetCompilation(assemblyName, syntaxTrees, assemblies);

        // A new stream is created on each call, and the caller takes ownership of it along with
        // its output path.
        var assemblyStream = new MemoryStream();
        _compilerService.Emit(assemblyStream, assemblyCompilation, Enumerable.Empty<ResourceDescription>(), loggingScope);

        return assemblyStream;
    }

    protected ActivitiesCompiler.CodeSettings GetCodeSettings(IWorkflowDocument workflowDocument)
    {
        var settings = new ActivitiesCompiler.CodeSettings(workflowDocument.ClassName)
        {
            AssemblyName = LibraryName,
            Attributes = new ActivitiesCompiler.Attributes
            {
                BrowsableAttribute = workflowDocument.IsPublic,
                CategoryAttribute = workflowDocument.Category,
                DisplayNameAttribute = Path.GetFileNameWithoutExtension(workflowDocument.DocumentPath),
            },
            NamespaceName = workflowDocument.ClassNamespace,
        };

        // The content folder path is set only when the options ask for current-working-directory
        // resolution; otherwise it keeps its default.
        if (_compilationOptions.NeedsCurrentWorkingDirectoryResolve)
        {
            settings.ContentFolderRelativePath = CompilerUtils.BuildContentRelativePathStatement(_compilationOptions.ContentFolderRelativePath);
        }

        return settings;
    }

    internal static IEnumerable<System.Reflection.Assembly> GetCompilerAssemblies(ILibraryFactoryAssemblyRepository repository)
    {
        // Seeds the repository with four assemblies: System.Runtime, the one defining IComponent,
        // and the ones holding WorkflowBuilder and GeneratedActivity.
        repository.TryAdd(System.Reflection.Assembly.Load(new System.Reflection.AssemblyName("System.Runtime")));
        repository.TryAdd(System.Reflection.Assembly.Load(typeof(System.ComponentModel.IComponent).Assembly.GetName()));
        repository.TryAdd(System.Reflection.Assembly.Load(typeof(ActivitiesCompiler.WorkflowBuilder).Assembly.GetName()));
        repository.TryAdd(System.Reflection.Assembly.Load(
            typeof(Runtime.GeneratedActivity).Assembly.GetName()));

        // Loads by partial name the dependencies of everything now in the repository; the result
        // is the repository's assemblies followed by these libraries.
        var libs = AssemblyUtils.TryLoadAssembliesWithPartialName(AssemblyUtils.GetAssemblyDependencies(repository.GetAssemblies()));
        return repository.Concat(libs);
    }
}
