/*
 * Compiles one C# source string into an in-memory library with Roslyn and wraps the bytes in a
 * GenerationResult that can be written to disk or loaded. The builder is set up first through its
 * With methods (debug mode, file system, assembly name and references), and Compile then reads
 * that state. References accumulate across calls to WithAssemblyReferenceNames. Construction
 * forces a fixed set of workflow and framework assemblies to load. GenerationResult keeps the
 * emitted DLL, the optional PDB and the source, and writes them through the supplied IFileSystem.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.Extensions.DependencyModel;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;

public sealed class CompilerBuilder : ICompilerBuilder
{
    private const string NetFramework = ".NETFramework";
    private IFileSystem _fileSystem;
    private bool _includeDebug;
    /// <summary>
    /// Defaults to a fresh GUID name, so builders that never call WithAssemblyName each emit a
    /// differently named assembly.
    /// </summary>
    private string _assemblyName = Guid.NewGuid() + ".dll";
    private readonly IOutputLoggerService _outputLoggerService;
    /// <summary>
    /// Grows through WithAssemblyReferenceNames and is deduplicated by Display after every
    /// addition; Compile passes it unchanged to the compilation.
    /// </summary>
    private List<MetadataReference> _assemblyReferenceMetadata = [];


    public CompilerBuilder(IOutputLoggerService outputLoggerService)
    {
        _outputLoggerService = outputLoggerService;
        LoadNotReferencedAssembly();
    }

    public GenerationResult Compile(string code, IEnumerable<ResourceDescription> resources)
    {
        // Debug mode selects OptimizationLevel.Debug; the same flag decides below whether the PDB
        // and source are kept in the result.
        CSharpCompilationOptions compilationOptions = new(
            OutputKind.DynamicallyLinkedLibrary, optimizationLevel: _includeDebug ? OptimizationLevel.Debug : OptimizationLevel.Release);

        SyntaxTree parsedSyntaxTree = CSharpSyntaxTree.ParseText(code);
        // The whole source is one syntax tree, so parse errors do not throw here and surface only
        // as emit diagnostics below.
        CSharpCompilation compilation = CSharpCompilation.Create(_assemblyName, new[] { parsedSyntaxTree }, _assemblyReferenceMetadata, compilationOptions);

        using MemoryStream dllStream = new();
        using MemoryStream symbolStream = new();
        using Stream resourcesStream = compilation.CreateDefaultWin32Resources(true, false, null, null);
        // The default Win32 resources (version resource on, manifest kept) are emitted alongside
        // the caller's manifest resources, which may be null, as SwaggerClientInfo passes.
        EmitResult emitResult = compilation.Emit(dllStream, symbolStream, win32Resources: resourcesStream, manifestResources: resources);
        if(!emitResult.Success)
        {
            // Only errors and warnings promoted to errors are collected; if emit fails with none
            // of these, nothing is logged but the failed status is still returned.
            List<string> errors = [.. emitResult.Diagnostics.Where(e => e.IsWarningAsError || e.Severity == DiagnosticSeverity.Error).Select(e => e.GetMessage())];
            if(errors.Any())
            {
                // Messages are joined one per line after a "CompilerBuilder.Compile:" prefix, and
                // the same text goes both to Trace and to the output logger.
                string log = $"{nameof(CompilerBuilder)}.{nameof(Compile)}: {errors.Aggregate(new System.Text.StringBuilder(), (sb, e) => sb.AppendLine(e))}";
                Trace.TraceError(log);
                _outputLoggerService.Log(new LogEventArgs(DateTime.Now, log, UiPath.Models.LogLevel.Error));
            }
            // This result has no file system and no bytes; only its Status is meaningful.
            return new GenerationResult(GenerationStatus.ActivitiesNotCompiled);
        }

        // Symbols and source are kept only in debug mode; otherwise WritePdb and WriteCode work on
        // null data.
        return _includeDebug
            ? new GenerationResult(_fileSystem, GenerationStatus.Ok, dllStream.ToArray(), symbolStream.ToArray(), code)
            : new GenerationResult(_fileSystem, GenerationStatus.Ok, dllStream.ToArray());
    }

    public CompilerBuilder WithDebug(bool includeDebug)
    {
        _includeDebug = includeDebug;
        return this;
    }

    public CompilerBuilder WithFileSystem(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
        return this;
    }

    public CompilerBuilder WithAssemblyName(string assemblyName)
    {
        _assemblyName = assemblyName;
        return this;
    }

    public CompilerBuilder WithAssemblyReferenceNames(string[] assemblyReferenceNames)
    {
        IEnumerable<string> references = null;
        // The platform starts as .NET Framework and is replaced by the first comma-separated part
        // of the dependency context's target, e.g. ".NETCoreApp,Version=v8.0" gives ".NETCoreApp";
        // a missing Target or Framework makes it null, which takes the else branch.
        var platform = NetFramework;
        if (DependencyContext.Default != null)
        {
            platform = DependencyContext.Default.Target?.Framework?.Split(',')[0];
        }
        if (platform == NetFramework)
        {
            // On .NET Framework every loaded assembly's file location is a candidate; dynamic
            // assemblies are filtered out before Location is read.
            references = AppDomain.CurrentDomain.GetAssemblies()
                .Where(p => !p.IsDynamic)
                .Select(a => a.Location);
        }
        else
        {
            references = TryGetCompileLibraries();
        }
        // Each requested name is paired with every candidate path and kept where the path ends
        // with that name, e.g. "System.Net.Http.dll" matches ".../System.Net.Http.dll"; a name
        // matching several paths adds each of them, and one matching none adds nothing.
        var compileReferences = assemblyReferenceNames.SelectMany(name => references, (name, reference) => new { name, reference })
            .Where(a => a.reference.EndsWith(a.name))
            .Select(a => MetadataReference.CreateFromFile(a.reference));

        _assemblyReferenceMetadata.AddRange(compileReferences);
        // Grouping by Display, which is the file path for file references, keeps the first
        // occurrence, so repeated calls on one builder do not pile up duplicate references.
        _assemblyReferenceMetadata = _assemblyReferenceMetadata
            .GroupBy(meta => meta.Display)
            .Select(group => group.First())
            .ToList();

        return this;
    }

    /// <summary>
    /// The CS assemblies referenced by the activities library when in building the final activities library
    /// must be loaded and added to AppDomain-CurrentDomain for WF deignere xml generation to work properly
    /// after generation
    /// </summary>
    private void LoadNotReferencedAssembly()
    {
        // Reading each type's Assembly forces the runtime to load that assembly into the current
        // domain, which also makes it a candidate for WithAssemblyReferenceNames on .NET
        // Framework, where loaded assemblies are enumerated.
        var executionAssembly = typeof(System.Activities.CodeActivity).Assembly.Location;
        var serialization = typeof(System.Runtime.Serialization.EnumMemberAttribute).Assembly.Location;
        var reqCustomValidationAssembly =
            typeof(System.ComponentModel.DataAnnotations.CustomValidationAttribute).Assembly.Location;

        var net = typeof(System.Net.Http.HttpClientHandler).Assembly.Location;
        var designers = typeof(System.Activities.Presentation.ViewState.WorkflowViewState).Assembly.Location;
        var presentation = typeof(System.Activities.Presentation.DynamicArgumentDialog).Assembly.Location;
    }

    private static IEnumerable<string> TryGetCompileLibraries()
    {
        var referencePaths = new List<string>();

        // Paths are resolved per library, so a library that fails only logs a warning and the
        // others still contribute.
        foreach (CompilationLibrary library in DependencyContext.Default.CompileLibraries)
        {
            try
            {
                referencePaths.AddRange(library.ResolveReferencePaths());
            }
            catch (Exception e)
            {
                Trace.TraceWarning(e.Message);
            }
        }

        return referencePaths.AsReadOnly();
    }
}

/// <summary>
/// Compilation result
/// </summary>
public sealed class GenerationResult
{
    private readonly byte[] _dll;
    private readonly byte[] _pdb;
    private readonly string _code;

    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// Used for successful compiles; the file system passed here is what every Write method goes
    /// through.
    /// </summary>
    public GenerationResult(IFileSystem fileSystem, GenerationStatus status, byte[] dll = null, byte[] pdb = null, string code = null)
    {
        Status = status;
        _fileSystem = fileSystem;
        _dll = dll;
        _pdb = pdb;
        _code = code;
    }

    /// <summary>
    /// Leaves the file system null, so the Write methods cannot be used on results built this way.
    /// </summary>
    public GenerationResult(GenerationStatus status, byte[] dll = null, byte[] pdb = null, string code = null)
    {
        Status = status;
        _dll = dll;
        _pdb = pdb;
        _code = code;
    }

    /// <summary>
    /// Carries only a status and message; no bytes or source are set.
    /// </summary>
    public GenerationResult(GenerationStatus status, string errorMessage)
    {
        Status = status;
        ErrorMessage = errorMessage;
    }

    public GenerationStatus Status { get; }
    public string ErrorMessage { get; }

    public void WriteDll(string path)
    {
        WriteToFile(_dll, path);
    }

    public void WritePdb(string path)
    {
        WriteToFile(_pdb, path);
    }

    public void WriteCode(string path)
    {
        WriteToFile(System.Text.Encoding.UTF8.GetBytes(_code), path);
    }

    /// <summary>
    /// Loads the DLL straight from its bytes, so nothing has to be written first; the PDB is not
    /// passed to the load.
    /// </summary>
    public System.Reflection.Assembly LoadAssembly() => System.Reflection.Assembly.Load(_dll);

    private void WriteToFile(byte[] bytes, string path)
    {
        // The directory is created before the empty check, so a write with no bytes still leaves
        // the directory behind but creates no file.
        string directory = _fileSystem.Path.GetDirectoryName(path);
        if (!_fileSystem.Directory.Exists(directory))
        {
            _fileSystem.Directory.CreateDirectory(directory);
        }

        if (bytes == null || bytes.Length == 0) return;

        using Stream stream = _fileSystem.FileStream.New(path, FileMode.Create);
        // The stream was opened with FileMode.Create, so the bytes replace any earlier contents of
        // the file.
        stream.Write(bytes, 0, bytes.Length);
        stream.Flush();
    }
}
