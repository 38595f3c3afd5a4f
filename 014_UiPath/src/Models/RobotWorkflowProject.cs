using Newtonsoft.Json;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;

namespace UiPath.Models;

/// <summary>
/// Define UiPath workflow project.
/// </summary>
public sealed class RobotWorkflowProject
{
    public string ProjectDirectory { get; set; }

    /// <summary>
    /// Gets or sets the name of the workflow project.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the expression language of the project.
    /// </summary>
    public UiPath.Project.ExpressionLanguage ExpressionLanguage { get; set; }

    /// <summary>
    /// Gets or sets the version of the project.
    /// </summary>
    public string ProjectVersion { get; set; }

    /// <summary>
    /// Gets or sets the relative path of the main xaml file of the project.
    /// </summary>
    public string Main { get; set; }

    /// <summary>
    /// Gets or sets the output type of the project.
    /// </summary>
    public OutputType DesignOptions_OutputType { get; set; }

    /// <summary>
    /// Gets or sets the file collection of the project.
    /// </summary>
    [JsonProperty(ItemConverterType = typeof(ProjectFileInfoConverter))]
    public List<ProjectFileInfo> DesignOptions_FileInfoCollection { get; set; }

    /// <summary>
    /// Gets or sets the dependencies of the project.
    /// </summary>
    public IEnumerable<Package> Dependencies { get; set; }

    /// <summary>
    /// Gets or sets the target framework of the project.
    /// </summary>
    public TargetFramework TargetFramework { get; set; }

    /// <summary>
    /// Gets or sets the id of the project.
    /// </summary>
    public string ProjectId { get; set; }

    /// <summary>
    /// Gets or sets the runtime options of the project.
    /// </summary>
    public RuntimeOptions RuntimeOptions { get; set; } = new RuntimeOptions();
}
