/*
 * Contract for spotting web-app projects and reading their app id.
 */
namespace UiPath.Studio.App.WebApps;

public interface IAppsDiscoveryService
{
    public bool IsWebApp(string projectPath);
    public string GetAppId(string projectPath);
}
