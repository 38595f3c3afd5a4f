using System.IO.Abstractions;
using System.IO.Compression;
using System.Text.Json;
using UiPath.Project;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.Shared;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;

public class WebAppRepairService : IWebAppRepairService, IJitAssemblyProvider
{
    private const string AppsFilePrefix = "Apps";

    private readonly IWebAppAssembliesResolver _webAppAssembliesResolver;
    private readonly IFileSystem _fileSystem;

    public WebAppRepairService(IWebAppAssembliesResolver webAppAssembliesResolver, IFileSystem fileSystem)
    {
        _webAppAssembliesResolver = webAppAssembliesResolver;
        _fileSystem = fileSystem;
    }

    public async ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string>? progress = null, CancellationToken ct = default)
    {
        return Repair(project);
    }

    public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
    {
        return _webAppAssembliesResolver.GetAssembliesPaths(project);
    }

    public int GetNumberOfServices(IWorkflowProject project)
    {
        return 1;
    }

    public IReadOnlyCollection<string> Repair(IWorkflowProject project)
    {
        // check if web app
        if (!project.IsApp)
            return [];

        string projectPath = project.ProjectDirectory;

        // determine jit zip location based on previous schema
        string schemaHash = GetSchemaHashcode(projectPath);

        if (string.IsNullOrEmpty(schemaHash))
            return [];

        // in order to know if there is a schema, check if zip is inside entities
        string entityDirectory = _fileSystem.Path.Combine(projectPath, ".entities");

        if (!_fileSystem.Directory.Exists(entityDirectory))
            return [];

        IEnumerable<string> entityDirectories = _fileSystem.Directory
            .EnumerateFiles(entityDirectory, "*.zip", SearchOption.AllDirectories)
            .Where(file => _fileSystem.Path.GetFileNameWithoutExtension(file).EndsWith(schemaHash, StringComparison.OrdinalIgnoreCase));

        // there will only be one return the apps
        if (entityDirectories.Count() != 1)
            return [];

        //.app folder directory
        string appPath = _fileSystem.Path.Combine(projectPath, ".app");

        _fileSystem.EnforceDirectory(appPath);

        return ExtractToDirectory(entityDirectories.First(), appPath);
    }

    private IReadOnlyCollection<string> ExtractToDirectory(string zipFilePath, string destinationPath)
    {
        // extracts Apps(something).dll into the .app directory if it doesnt already exist
        List<string> assemblies = new();

        using var archive = ZipFile.OpenRead(zipFilePath);

        foreach (var entry in archive.Entries)
        {
            if (entry.FullName.EndsWith("/"))
            {
                _fileSystem.Directory.CreateDirectory(destinationPath);
            }
            else if (entry.Name.StartsWith(AppsFilePrefix, StringComparison.OrdinalIgnoreCase))
            {
                var entryPath = _fileSystem.Path.Combine(destinationPath, entry.Name);

                if (!_fileSystem.File.Exists(entryPath))
                    entry.ExtractToFile(entryPath, true);
                assemblies.Add(entryPath);
            }
        }

        return assemblies;
    }

    /// <summary>
    /// reads hash contained in JitCustomTypesSchema.json file within .project located in project
    /// </summary>
    /// <param name="projectLocation"></param>
    /// <returns>hashed bundle code</returns>
    private string GetSchemaHashcode(string projectLocation)
    {
        string jitCustomTypesSchemaFile = _fileSystem.Path.Combine(projectLocation, ".project", "JitCustomTypesSchema.json");
            
        if (!_fileSystem.File.Exists(jitCustomTypesSchemaFile))
        {
            // most likely this is a very old studio project and doest have jit schema file so we can ignore repair since there were should not be any custom type assemblies
            return null;
        }
        
        string jitCustomTypesSchemaFileContent = _fileSystem.File.ReadAllText(jitCustomTypesSchemaFile);

        return JsonSerializer.Deserialize<JitCustomTypesSchema>(jitCustomTypesSchemaFileContent)?.BundleHash;
    }

    private record JitCustomTypesSchema(string BundleHash);
}
