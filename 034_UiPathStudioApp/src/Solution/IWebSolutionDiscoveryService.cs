/*
 * Tells whether a solution, identified by id and file path, is web-linked.
 */
namespace UiPath.Studio.App.Solution;

public interface IWebSolutionDiscoveryService
{
    bool IsWebLinked(string solutionId, string solutionFilePath);
}
