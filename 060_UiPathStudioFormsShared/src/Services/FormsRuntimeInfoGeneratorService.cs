using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Studio.Forms.Shared.Services.Interfaces;

namespace UiPath.Studio.Forms.Shared.Services;

/// <summary>The forms the robot needs at run time, by path relative to the base directory.</summary>
public sealed class FormsRuntimeInfo
{
    public List<string> Forms { get; } = new();

    public bool HasForms() => Forms.Count > 0;
}

public sealed class FormsRuntimeInfoGeneratorService : IFormsRuntimeInfoGeneratorService
{
    private const string RuntimeFileName = "forms.json";

    private readonly IFileSystem _fileSystem;

    public FormsRuntimeInfoGeneratorService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <summary>No forms are found: the form files of the forms designer are not known here.</summary>
    public FormsRuntimeInfo Generate(IFormsRepository repository, string baseDirectory) => new();

    public void Save(string outputDirectory, FormsRuntimeInfo runtimeInfo)
    {
        _fileSystem.Directory.CreateDirectory(outputDirectory);
        _fileSystem.File.WriteAllText(_fileSystem.Path.Combine(outputDirectory, RuntimeFileName), JsonConvert.SerializeObject(runtimeInfo));
    }
}
