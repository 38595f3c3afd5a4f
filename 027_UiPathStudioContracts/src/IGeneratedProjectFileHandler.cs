/*
 * Pairs one generated project file with its update behaviors and an async Execute that runs
 * against a given project.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IGeneratedProjectFileHandler
    {
        GeneratedProjectFile File { get; }
        IProjectFileUpdateBehavior[] UpdateBehaviors { get; }

        Task<GenerateProjectFileResult> Execute(IProject project);
    }
}
