/*
 * Works out where a project's generated coded-workflow files live, lists the project's C# sources,
 * and sorts C# files into coded workflows, coded test cases or plain sources. Every path helper
 * joins fixed folder and file names onto the project directory. Most of them go through
 * GetInstallDirectory into ".local", but the connection files sit directly under the project's
 * ".codedworkflows". The listing methods merge a disk scan of user files with whichever generated
 * files exist. Classification looks for method attributes in syntax trees taken from the injected
 * ISyntaxTreeCache. The service keeps no mutable state beyond the injected file system and cache.
 */
using System.IO.Abstractions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts.Utils;
using UiPath.Project;
using UiPath.Shared.Extensions;
using Newtonsoft.Json;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class FileSystemProviderService(
    IFileSystem fileSystem,
    ISyntaxTreeCache syntaxTreeCache)
    : ICodedWorkflowDirectoryProviderService, ICodedWorkflowFileSystemService, ICodedWorkflowDocumentScanner
{
    private readonly IFileSystem _fileSystem = fileSystem;
    private readonly ISyntaxTreeCache _syntaxTreeCache = syntaxTreeCache;

    /// <summary>
    /// For project "C:\P" this gives "C:\P\.local\.codedworkflows\.dt", and cache.json sits inside
    /// it.
    /// </summary>
    public string GetDesignTimeBuildDirectory(string projectDirectory)
        => _fileSystem.Path.Combine(GetInstallDirectory(projectDirectory), ".codedworkflows", ".dt");

    public string GetDesignTimeBuildCacheFile(string projectDirectory)
        => _fileSystem.Path.Combine(GetDesignTimeBuildDirectory(projectDirectory), "cache.json");

    public (string cachePath, DesignTimeAssemblyInfo assemblyInfo) GetDesignTimeBuildAssemblyInfo(
        string projectDirectory)
    {
        var cacheFile = GetDesignTimeBuildCacheFile(projectDirectory);
        if (!_fileSystem.File.Exists(cacheFile))
        {
            // With no cache file, both tuple items are default (the path is null), so callers must
            // check before using either.
            return default;
        }

        var obj = JsonConvert.DeserializeObject<DesignTimeAssemblyInfo>(_fileSystem.File.ReadAllText(cacheFile));
        // The cache stores the assembly location relative to the project, so it is joined back
        // onto projectDirectory here.
        return (_fileSystem.Path.Combine(projectDirectory, obj.RelativeFileName), obj);
    }

    public string GetCodedWorkflowServicesPath(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            GetInstallDirectory(projectDirectory),
            ".codedworkflows", "CodedWorkflow.cs");
    }

    private string GetInstallDirectory(string projectDirectory) => _fileSystem.Path.Combine(
                                                                           projectDirectory, ".local");

    public string GetCodedWorkflowObjectsPath(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            GetInstallDirectory(projectDirectory),
            ".codedworkflows",  "ObjectRepository.cs");
    }

    public string GetExtensionsRunWorkflowPath(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            GetInstallDirectory(projectDirectory),
            ".codedworkflows",  "WorkflowRunnerService.cs");
    }

    /// <summary>
    /// Unlike the ".local" helpers above, the three connection files resolve to
    /// "&lt;project&gt;\.codedworkflows\...", outside the install directory.
    /// </summary>
    public string GetConnectionsManagerPath(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            projectDirectory,
            ".codedworkflows",
            "ConnectionsManager.cs");
    }

    public string GetConnectionsFactoryPath(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            projectDirectory,
            ".codedworkflows",
            "ConnectionsFactory.cs");
    }

    public string GetISConnectionsManagerPath(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            projectDirectory,
            ".codedworkflows",
            "ISConnections.cs");
    }

    public string GetExecutionInstallDirectory(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            GetInstallDirectory(projectDirectory),
            "install");
    }

    public string GetGeneratedContentDirectoryDirectory(string projectDirectory)
    {
        return _fileSystem.Path.Combine(
            GetInstallDirectory(projectDirectory),
            "content");
    }

    /// <summary>
    /// Throws ArgumentException when the directory is missing. Root files are taken from the top
    /// level only, while each subdirectory is searched recursively. Subdirectories whose name
    /// starts with "." are skipped entirely, so ".local" and ".codedworkflows" never contribute
    /// files here. Dot-prefixed files in the root are not filtered.
    /// </summary>
    public IList<string> GetCompilableUserDefinedProjectFiles(string projectDirectory, string filters = "*.cs")
    {
        if (!_fileSystem.Directory.Exists(projectDirectory))
        {
            throw new ArgumentException($"The directory {projectDirectory} does not exist");
        }

        var projectFiles = new List<string>();

        var filesInRoot = _fileSystem.Directory.EnumerateFiles(projectDirectory, filters, SearchOption.TopDirectoryOnly).ToList();
        projectFiles.AddRange(filesInRoot.Where(file => !IsBackupOrMetadata(file)));

        var subDirectories = _fileSystem.Directory.EnumerateDirectories(projectDirectory, "*", SearchOption.TopDirectoryOnly)
            .Where(dir => !Path.GetFileName(dir).StartsWith("."))
            .ToList();

        // Subdirectories are scanned in parallel, so the order of the result depends on completion
        // order. The lock is needed because List<T> is not safe for concurrent AddRange.
        _ = Parallel.ForEach(subDirectories, PathExtensions.GetDefaultParallelOptionsForNetworkPaths(projectDirectory), directory =>
        {
            var filesInSubDir = _fileSystem.Directory.EnumerateFiles(directory, filters, SearchOption.AllDirectories)
                .Where(f => !IsBackupOrMetadata(f))
                .ToList();

            lock (projectFiles)
            {
                projectFiles.AddRange(filesInSubDir);
            }
        });

        return projectFiles.ToList();
    }

    /// <summary>
    /// Union drops duplicate paths when a generated file also matches the user scan.
    /// </summary>
    public IList<string> GetAllProjectFiles(string projectDirectory, string filters = "*.cs")
        => GetCompilableUserDefinedProjectFiles(projectDirectory, filters)
            .Union(GetAllGeneratedFiles(projectDirectory)).ToList();

    public IList<string> GetInternalGeneratedCompilableFiles(string projectDirectory)
        => InternalCompilableFileNames(projectDirectory).Where(_fileSystem.File.Exists).ToList();

    public IList<string> GetConnectionFiles(string projectDirectory)
        => InternalConnectionsFileNames(projectDirectory).Where(_fileSystem.File.Exists).ToList();

    public IList<string> GetAllGeneratedFiles(string projectDirectory)
        => GetInternalGeneratedCompilableFiles(projectDirectory)
            .Union(GetConnectionFiles(projectDirectory)).ToList();

    /// <summary>
    /// Returns the expected generated paths, three compilable and three connection files, that do
    /// not currently exist on disk.
    /// </summary>
    public IList<string> GetMissingGeneratedFiles(string projectDirectory)
        => InternalCompilableFileNames(projectDirectory)
            .Union(InternalConnectionsFileNames(projectDirectory))
            .Where(file => !_fileSystem.File.Exists(file)).ToList();

    /// <summary>
    /// Builds minimal stub sources, a namespace derived from the project name holding an empty
    /// class, keyed by path. Only the WorkflowRunnerService key gets a "mock_" prefix in front of
    /// the full path, so it never equals a real file path. DesignTimeCodeBuilderService rebuilds
    /// entries whose key starts with "mock" on every call and adds the other two only when absent
    /// from its cache.
    /// </summary>
    public Dictionary<string, string> GetMockGeneratedCompilableFiles(string projectDirectory, string projectName) =>
        new()
        {
            {
                GetCodedWorkflowServicesPath(projectDirectory),
                $"namespace {CodeSourceParseUtil.GenerateValidNamespace(projectName)} {{ public class CodedWorkflow {{}} }}"
            }, {
                $"mock_{GetExtensionsRunWorkflowPath(projectDirectory)}",
                $"namespace {CodeSourceParseUtil.GenerateValidNamespace(projectName)} {{ public class WorkflowRunnerService {{}} }}"
            }, {
                GetCodedWorkflowObjectsPath(projectDirectory),
                $"namespace {CodeSourceParseUtil.GenerateValidNamespace(projectName)}.ObjectRepository {{ public static class Descriptors {{}} }}"
            }
        };

    /// <summary>
    /// Non-.cs paths return false without touching the cache, and so does a null tree. Attribute
    /// names are matched by their source text, so "TestCase" and "TestCaseAttribute" match but a
    /// qualified form such as "X.TestCase" does not.
    /// </summary>
    public bool IsCodedTestCase(string filePath)
    {
        if(filePath.HasCSharpExtension() is false)
        {
            return false;
        }

        var root = _syntaxTreeCache.GetSyntaxTree(filePath);
        return root is not null && HasMethodWithAttribute(root, "TestCaseAttribute", "TestCase");
    }

    public bool IsCodedWorkflow(string filePath)
    {
        if (filePath.HasCSharpExtension() is false)
        {
            return false;
        }

        var root = _syntaxTreeCache.GetSyntaxTree(filePath);
        return root is not null && HasMethodWithAttribute(root, "WorkflowAttribute", "Workflow");
    }

    /// <summary>
    /// The backup check runs on both the full path and the bare file name. Any path containing
    /// "$metadata" anywhere is excluded.
    /// </summary>
    private bool IsBackupOrMetadata(string path)
        => path.IsBackupFileName()
           || _fileSystem.Path.GetFileName(path).IsBackupFileName()
           || path.Contains("$metadata");

    private IList<string> InternalCompilableFileNames(string projectDirectory) =>
    [
        GetCodedWorkflowServicesPath(projectDirectory), GetCodedWorkflowObjectsPath(projectDirectory),
        GetExtensionsRunWorkflowPath(projectDirectory)
    ];

    private IList<string> InternalConnectionsFileNames(string projectDirectory) =>
    [
        GetConnectionsManagerPath(projectDirectory),
        GetConnectionsFactoryPath(projectDirectory),
        GetISConnectionsManagerPath(projectDirectory)
    ];

    /// <summary>
    /// Returns true for backup or metadata paths and for paths that are not under the project,
    /// using a case-insensitive prefix test. It also returns true when the first folder below the
    /// project starts with ".", unless the path is one of the three internal compilable files.
    /// Because &amp;&amp; binds tighter than ||, that exception only affects the dot-folder case.
    /// For project "C:\P", "C:\P\.local\.codedworkflows\CodedWorkflow.cs" is part of the project,
    /// while "C:\P\.codedworkflows\ConnectionsManager.cs" and "C:\P\.vs\a.cs" are not.
    /// </summary>
    public bool IsNotPartOfProject(string path, string projectDirectory)
    {
        var normalized = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
        var normalizedProject = Path.GetFullPath(projectDirectory).TrimEnd(Path.DirectorySeparatorChar);

        if (IsBackupOrMetadata(normalized))
        {
            return true;
        }

        return !normalized.StartsWith(normalizedProject, StringComparison.OrdinalIgnoreCase) ||
               // Outside of directory sounds like a bad case
               normalized.Substring(normalizedProject.Length).TrimStart(Path.DirectorySeparatorChar).Split(
                   Path.DirectorySeparatorChar, 2).FirstOrDefault().StartsWith(".") &&
               !InternalCompilableFileNames(normalizedProject).Contains(normalized);
        // Not the generated files - carve out for test code which is in the root directory
    }

    /// <summary>
    /// Returns true if any method in the tree carries an attribute whose written name is in
    /// attributeTypes. Any exception during the traversal yields false rather than propagating.
    /// </summary>
    private static bool HasMethodWithAttribute(
        SyntaxNode root,
        params string[] attributeTypes)
    {
        try
        {
            return root.DescendantNodes().OfType<MethodDeclarationSyntax>().Any(methodNode =>
                methodNode.AttributeLists.Any(attributeList =>
                    attributeList.Attributes.Any(attribute =>
                        attributeTypes.Contains(attribute.Name.ToString()))));
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Method to determine the type of a code source file.
    /// </summary>
    public CodeSourceDocumentType GetDocumentType(string filePath)
    {
        // The workflow check runs first, so a file with both Workflow and TestCase methods is
        // reported as CodedWorkflow. Each check fetches the tree from the cache separately.
        if (IsCodedWorkflow(filePath))
        {
            return CodeSourceDocumentType.CodedWorkflow;
        }

        if (IsCodedTestCase(filePath))
        {
            return CodeSourceDocumentType.CodedTestCase;
        }

        return CodeSourceDocumentType.SourceFile;
    }

    /// <summary>
    /// Uses the same precedence as GetDocumentType but parses raw code, so there is no .cs
    /// extension check.
    /// </summary>
    public CodeSourceDocumentType GetDocumentTypeFromCode(string code)
    {
        var root = _syntaxTreeCache.GetSyntaxTreeFromCode(code);

        var isCodedWorkflow = HasMethodWithAttribute(root, "WorkflowAttribute", "Workflow");
        if (isCodedWorkflow)
        {
            return CodeSourceDocumentType.CodedWorkflow;
        }

        var isTestCase = HasMethodWithAttribute(root, "TestCaseAttribute", "TestCase");
        if (isTestCase)
        {
            return CodeSourceDocumentType.CodedTestCase;
        }

        return CodeSourceDocumentType.SourceFile;
    }
}
