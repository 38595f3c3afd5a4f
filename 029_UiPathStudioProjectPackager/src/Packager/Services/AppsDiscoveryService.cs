/*
 * Detects whether a project folder holds an app package and reads that package's id. Both public
 * methods find the package the same way: the first *.uiapp file in the project's "app" subfolder,
 * looked up through the injected file system abstraction. GetAppId then reads that file as text
 * and extracts the value that follows systemName=.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    internal class AppsDiscoveryService : IAppsDiscoveryService
    {
        private readonly System.IO.Abstractions.IFileSystem fileSystem;

        private const string PackAppsFolderName = "app";

        public AppsDiscoveryService(System.IO.Abstractions.IFileSystem _fileSystem)
        {
            this.fileSystem = _fileSystem;
        }

        public bool IsWebApp(string projectPath)
        {
            // A null path yields false here without touching the file system; GetAppId has no such
            // check.
            return projectPath != null && this.GetAppPackageFilePath(projectPath) != default;
        }

        public string GetAppId(string projectPath)
        {
            var appPackageFilePath = this.GetAppPackageFilePath(projectPath);

            if (appPackageFilePath == default)
            {
                return default;
            }

            var yaml = this.fileSystem.File.ReadAllText(appPackageFilePath);

            // For text containing systemName=abc&v=1 the group captures abc; a value with no &
            // after it does not match, and the method throws.
            const string pattern = "systemName=([^&]+)&";
            var match = Regex.Match(yaml, pattern);

            if (match.Success)
            {
                return match.Groups[1].Value;
            }

            throw new System.InvalidOperationException("Failed to get AppId");
        }

        private string GetAppPackageFilePath(string projectPath)
        {
            var packAppsFolderPath = this.fileSystem.Path.Combine(projectPath, PackAppsFolderName);

            if (!this.fileSystem.Directory.Exists(packAppsFolderPath))
            {
                return default;
            }

            var filePaths = this.fileSystem.Directory.EnumerateFiles(packAppsFolderPath, "*.uiapp");

            // With several .uiapp files, which one is picked depends on enumeration order.
            var filePath = filePaths.FirstOrDefault();

            return filePath;
        }

    }
}
