/*
 * Settings for one code-generation run: the project location, whether and where output is written,
 * and optional assembly, connection and version inputs.
 */
using NuGet.Versioning;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class GenerateCodeOptions(string projectDirectory, string projectName, string? outputPath = null)
{
    public string TargetDirectory { get; set; } = projectDirectory;
    public string ProjectName { get; set; } = projectName;
    public bool WriteToPath { get; set; } = true;
    public bool ShouldRetryIfOutputPathLocked { get; set; } = true;
    public bool OverrideGenerationCheck { get; set; } = false;
    public string? OutputPath { get; set; } = outputPath;
    public ICodedWorkflowProjectAssemblyProvider? ProjectAssemblyProvider { get; set; }
    /// <summary>
    /// Defaults to DefaultSuccessHandler, which completes with true without awaiting anything.
    /// </summary>
    public Func<Task<bool>> CanGenerateUserHandler { get; set; } = DefaultSuccessHandler;

    public static Func<Task<bool>> DefaultSuccessHandler => async () => true;
    public GenerateConnectionsOptions? ConnectionsOptions { get; set; }
    public SemanticVersion? CodedWorkflowsVersion { get; set; }
}
