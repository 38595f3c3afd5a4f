/*
 * Maps project ids to project and project.json paths, and solution ids to solution file paths. The
 * setters and removers report success, and removal is keyed by path rather than by id.
 */
namespace UiPath.Studio.Contracts.Interfaces
{
  public interface IWorkspaceRepository
  {
    string GetProjectPath(string projectId);

    string GetProjectJsonPath(string projectId);

    bool SetProjectPath(string projectId, string projectPath);

    bool RemoveProjectPath(string projectPath);

    string GetSolutionFilePath(string solutionId);

    bool SetSolutionFilePath(string solutionId, string filePath);

    bool RemoveSolutionFilePath(string solutionPath);
  }
}
