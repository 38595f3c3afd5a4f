/*
 * Builds the C# source of a class that maps a workflow's relative path to a new activity instance,
 * and can parse it into a Roslyn syntax tree. For each entry in the request's path-to-class map,
 * GenerateCode appends one if-return line to _generatedCode and, in full compilation, may add a
 * using alias to _usingAliasCode. Split compilation instead emits Activator.CreateInstance calls
 * that name an assembly and a type. GenerateMapper then fills the placeholders of an embedded
 * template with both builders, the namespace and class taken from MapperValue, and the
 * path-normalizing snippet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.ActivityCompiler.Utils;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.WorkflowProcessor.Common.Preprocessing;
using UiPath.WorkflowProcessor.Common.Utils;

namespace UiPath.ActivityCompiler;

internal sealed class FilePathToActivityMapper
{
    private static readonly string USING_ALIAS = "USING_ALIAS";
    private static readonly string NAMESPACE_NAME = "NAMESPACE_NAME";
    private static readonly string CLASS_NAME = "CLASS_NAME";
    private static readonly string GENERATED_CODE = "GENERATED_CODE";
    private static readonly string NORMALIZE_PATH_SNIPPET = "NORMALIZE_PATH_SNIPPET";
    /// <summary>
    /// Inserted into the template at NORMALIZE_PATH_SNIPPET; it performs the same two replacements
    /// as NormalizeWorkflowPath, so paths are normalized the same way at generation time and in the
    /// generated code.
    /// </summary>
    internal static readonly string NormalizePathSnippet =
        "Replace(@\"\\\\\", @\"\\\").Replace('\\\\', '/')";
    
    private readonly IGenerateLibraryRequest _generateLibraryRequest;
    private readonly bool _isStreamCompilation;
    private readonly StringBuilder _usingAliasCode = new();
    private readonly StringBuilder _generatedCode = new();

    public FilePathToActivityMapper(IGenerateLibraryRequest generateLibraryRequest)
    {
        _generateLibraryRequest = generateLibraryRequest;
        // Only an empty RootPath counts as stream compilation; a null RootPath does not, and
        // relative paths are then computed from it.
        _isStreamCompilation = _generateLibraryRequest.RootPath == string.Empty;
    }

    public string GenerateMapper()
    {
        foreach (KeyValuePair<string, CompilerV2.PathToClassNameEntry> tuple in _generateLibraryRequest.PathsToClassNames)
        {
            string packageRelativePath = tuple.Value.PackageRelativePath;
            // A package-relative path is used as is; otherwise the dictionary key is made relative
            // to RootPath, or kept unchanged in stream compilation.
            string withRelativePath = !string.IsNullOrEmpty(packageRelativePath) ? 
                packageRelativePath : GetRelativePath(tuple.Key);
            GenerateCode(new GenerateCodeRequest(
                withRelativePath,
                packageRelativePath,
                tuple.Key,
                _generateLibraryRequest.OutputFolder,
                tuple.Value.ClassNamespace,
                tuple.Value.ClassName));
        }

        // Only the first two segments are used: a MapperValue of "A.B" gives namespace A and class
        // B.
        string[] qualifiedName = CompilerConstants.MapperValue.Split('.');
        if (qualifiedName.Length < 2) throw new ArgumentException("MapperValue");

        string generatedMapper = UiPath.Shared.AssemblyUtils.GetEmbeddedResourceAsString(Assembly.GetExecutingAssembly(), "MapFilePathToActivityTemplate.txt");
        // GENERATED_CODE is replaced last, so the entry lines are not scanned again for the other
        // placeholders.
        generatedMapper = generatedMapper
            .Replace(USING_ALIAS, _usingAliasCode.ToString())
            .Replace(NAMESPACE_NAME, qualifiedName[0])
            .Replace(NORMALIZE_PATH_SNIPPET, NormalizePathSnippet)
            .Replace(CLASS_NAME, qualifiedName[1])
            .Replace(GENERATED_CODE, _generatedCode.ToString());

        return generatedMapper;
    }

    public SyntaxTree GenerateMapFilePathToActivity()
    {
        string fullClassCode = GenerateMapper();
        
        return SyntaxFactory.ParseSyntaxTree(fullClassCode);
    }

    private string GetRelativePath(string path)
    {
        if (!_isStreamCompilation) // if not project compat, read the rootPath and get activity relative path
        {
            return WfDocUtils.GetRelativePath(_generateLibraryRequest.RootPath, path);
        }
        return path;
    }
    
    private void GenerateCode(GenerateCodeRequest generateRequest)
    {
        if (_generateLibraryRequest.IsSplitCompilation)
        {
            GenerateCodeForSplit(generateRequest);
        }
        else
        {
            GenerateCodeForFull(generateRequest);
        }
    }

    internal static string NormalizeWorkflowPath(string path)
    {
        // Collapses doubled backslashes, then turns the rest into '/': "dir\\\\sub\\x.xaml"
        // becomes "dir/sub/x.xaml". Null stays null.
        return path?.Replace("\\\\", "\\").Replace('\\', '/');
    }

    public record GenerateCodeRequest(
        string RelativePath,
        string PackageRelativePath,
        string AbsolutePath,
        string OutputFolder,
        string ActivityNamespace,
        string ActivityClassName);

    /// <summary>
    /// For "Folder\Main+Flow.cs" the name splits on '+' into "Main" and "Flow", giving entry
    /// "Folder\Main.cs" and type "&lt;namespace&gt;.Flow". The file name must contain '+', or
    /// indexing pathSplit[1] throws.
    /// </summary>
    private static (string TypeName, string EntryPath) GetEntryAndTypeForCodedWf(string actualRelativePath, string projectName)
    {
        var pathDir = Path.GetDirectoryName(actualRelativePath);
        var pathSplit = Path.GetFileNameWithoutExtension(actualRelativePath).Split("+");

        // The directory is joined with a backslash; NormalizeWorkflowPath later turns it into '/'.
        string expectedDllDir = string.IsNullOrEmpty(pathDir) ? pathSplit[0] + ".cs" : pathDir + "\\" + pathSplit[0] + ".cs";
        var expectedValidNamespace = UiPath.Studio.CodedWorkflow.Shared.Utils.CodeSourceParseUtil.GenerateValidNamespace(
            projectName,
            actualRelativePath
        );
        var type = expectedValidNamespace + "." + pathSplit[1];
        
        return new(type, expectedDllDir);
    }

    private void GenerateCodeForSplit(GenerateCodeRequest request)
    {
        // Each workflow gets an assembly name built from the library name and its own path; the
        // type is namespace-qualified only when a namespace is given.
        string defaultAssemblyName = AssemblyNamingUtils.GetActivityAssemblyShortName(_generateLibraryRequest.LibraryName, request.RelativePath);
        string type = string.IsNullOrEmpty(request.ActivityNamespace) ? request.ActivityClassName : request.ActivityNamespace + "." + request.ActivityClassName;
        
        var entryPath = request.RelativePath;

        if (entryPath.EndsWith(".cs"))
        {
            defaultAssemblyName = _generateLibraryRequest.LibraryName + ".Core"; // project compat cs files are always compiled into the main assembly and not in individual ones
            (var typeCoded, var entryPathCoded) = GetEntryAndTypeForCodedWf(GetCodedPackagePath(request), _generateLibraryRequest.LibraryName);
            entryPath = entryPathCoded;
            type = typeCoded;
        }

        // The generated line compares the incoming relativePath with the normalized entry path,
        // then creates the type by assembly and type name at run time and unwraps the returned
        // object handle.
        string maperEntry = $"if (relativePath == @\"{NormalizeWorkflowPath(entryPath)}\") return (Activity)Activator.CreateInstance(@\"{defaultAssemblyName}\", @\"{type}\").Unwrap();";
        _generatedCode.AppendLine(maperEntry);
    }

    private void GenerateCodeForFull(GenerateCodeRequest request)
    {
        string typeToInstantiate;
        string mapperEntryPath;

        if (request.RelativePath.EndsWith(".cs"))
        {

            (var nameSpaceTyped, var path) = GetEntryAndTypeForCodedWf(request.AbsolutePath.GetPathRelativeTo(_generateLibraryRequest.TemporarySourceFilesFolder ?? _generateLibraryRequest.OutputFolder), _generateLibraryRequest.LibraryName);
            mapperEntryPath = path;
            typeToInstantiate = nameSpaceTyped;

            string wfUniqueTypeAlias = request.ActivityClassName.GetUniqueIdentifier();

            _usingAliasCode.AppendLine($"using {wfUniqueTypeAlias} = {typeToInstantiate};");
        }
        else
        {
            mapperEntryPath = request.RelativePath;
            // Without a namespace the bare class name is instantiated; with one, an alias from
            // GetUniqueIdentifier names the namespaced type and the entry instantiates the alias.
            if (string.IsNullOrEmpty(request.ActivityNamespace))
            {
                typeToInstantiate = request.ActivityClassName;
            }
            else
            {
                string activityTypeAlias = request.ActivityClassName.GetUniqueIdentifier();
                _usingAliasCode.AppendLine($"using {activityTypeAlias} = {request.ActivityNamespace}.{request.ActivityClassName};");
                typeToInstantiate = activityTypeAlias;
            }
        }

        // The entry path may be redirected under .local/content when the workflow file exists only
        // there.
        mapperEntryPath = FilterLocalContentDirectory(request, mapperEntryPath);
        _generatedCode.AppendLine($"if (relativePath == \"{NormalizeWorkflowPath(mapperEntryPath)}\") return new {typeToInstantiate}();");
    }

    private string GetCodedPackagePath(GenerateCodeRequest request)
    {
        return request.PackageRelativePath is null
            ? request.AbsolutePath.GetPathRelativeTo(_generateLibraryRequest.OutputFolder)
            : request.RelativePath;
    }

    /// <summary>
    /// Package paths pass through unchanged. Otherwise, when a root is set, the path is kept if the
    /// file exists under the root. If not, ".local/content/&lt;path&gt;" is used when that file
    /// exists, and if neither exists the original path is returned.
    /// </summary>
    private string FilterLocalContentDirectory(GenerateCodeRequest request, string mapperEntryPath)
    {
        if (request.PackageRelativePath is not null)
        {
            return mapperEntryPath;
        }

        if (_generateLibraryRequest.RootPath is {} rootPath)
        {
            string normalRelativePath = mapperEntryPath;
            if (System.IO.File.Exists(System.IO.Path.Combine(rootPath, normalRelativePath)))
            {
                return normalRelativePath;
            }
            string localContentRelativePath =
                $"{".local"}{System.IO.Path.DirectorySeparatorChar}{"content"}{System.IO.Path.DirectorySeparatorChar}{normalRelativePath}";
            if (System.IO.File.Exists(System.IO.Path.Combine(rootPath, localContentRelativePath)))
            {
                mapperEntryPath = localContentRelativePath;
            }
        }

        return mapperEntryPath;
    }
}
