/*
 * Tells whether a project, given as an object or a path, is web.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Project;

public interface IWebProjectDiscoveryService
{
    bool IsWebProject(IProject project);

    bool IsWebProject(string projectPath);
}
