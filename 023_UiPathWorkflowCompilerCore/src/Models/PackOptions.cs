namespace UiPath.WorkflowCompiler.Core.Models;

/// <summary>
/// Pack Options build on top of Package Options, prefer using WorkflowBuildOptions instead of this
/// </summary>
public class PackOptions
{
    public string Id { get; set; }
    public string Title { get; set; }
    public string Author { get; set; }
    public string Description { get; set; }
    public string ReleaseNotes { get; set; }
    public string[] Tags { get; set; }
    public string IconUrl { get; set; }
    public string ProjectUrl { get; set; }
    public string RepositoryType { get; set; }
    public string RepositoryUrl { get; set; }
    public string RepositoryBranch { get; set; }
    public string RepositoryCommit { get; set; }
}
