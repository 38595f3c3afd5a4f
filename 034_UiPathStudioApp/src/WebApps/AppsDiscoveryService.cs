/*
 * Finds a project's web-app package, the first *.uiapp file in its "app" subfolder, and reads the
 * app id from that file's text. Both public methods share the private lookup, and all disk access
 * goes through the injected IFileSystem.
 */
using System;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;

namespace UiPath.Studio.App.WebApps;

public class AppsDiscoveryService : IAppsDiscoveryService
{
    private readonly IFileSystem _fileSystem;
    private const string PackAppsFolderName = "app";

    public AppsDiscoveryService(IFileSystem _fileSystem)
    {
        this._fileSystem = _fileSystem;
    }

    public bool IsWebApp(string projectPath)
    {
        return projectPath is not null && GetAppPackageFilePath(projectPath) is not null;
    }

    public string GetAppId(string projectPath)
    {
        var appPackageFilePath = GetAppPackageFilePath(projectPath);
        if (appPackageFilePath is null)
        {
            return null;
        }

        var content = _fileSystem.File.ReadAllText(appPackageFilePath);
        // Captures the text between "systemName=" and the next "&": "x&systemName=Foo&y" gives
        // "Foo".
        var appIdRegex = "systemName=([^&]+)&";
        var matchResult = Regex.Match(content, appIdRegex);
        if (matchResult.Success)
        {
            return matchResult.Groups[1].Value;
        }

        // A package without the pattern throws, whereas having no package returns null.
        throw new InvalidOperationException("Failed to get AppId");
    }

    private string GetAppPackageFilePath(string projectPath)
    {
        var packFilePath = _fileSystem.Path.Combine(projectPath, PackAppsFolderName);
        if (!_fileSystem.Directory.Exists(packFilePath))
        {
            return null;
        }

        // No file yields null; with several, the first one enumerated wins.
        return _fileSystem.Directory.EnumerateFiles(packFilePath, "*.uiapp").FirstOrDefault();
    }
}
