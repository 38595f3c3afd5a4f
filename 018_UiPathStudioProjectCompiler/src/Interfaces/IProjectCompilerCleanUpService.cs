/*
 * Declares cleanup of a project's compilation output, with olderThanDays defaulting to 0.
 */
namespace UiPath.Studio.ProjectCompiler.Interfaces;

public interface IProjectCompilerCleanUpService
{
    void CleanUp(
        string projectName,
        string compilationOutputDirectory,
        int olderThanDays = 0);
}
