/*
 * Contract for detecting app projects by path and reading their app id.
 */
namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public interface IAppsDiscoveryService
    {
        bool IsWebApp(string projectPath);

        string GetAppId(string projectPath);
    }
}
