/*
 * Maps project and solution ids to stored paths; the setters and remover report their outcome as a
 * bool.
 */
namespace UiPath.Studio.Contracts.Interfaces
{
    public interface IProjectRepository
    {
        string GetProjectPath(string projectId);
        string GetProjectJsonPath(string projectId);
        bool SetProjectPath(string projectId, string projectPath);
        /// <summary>
        /// Keyed by path, unlike the other project members, which take an id.
        /// </summary>
        bool RemoveProjectPath(string projectPath);
        string GetSolutionPath(string solutionId);
        bool SetSolutionPath(string solutionId, string solutionPath);
    }
}
