/*
 * Carries the outcome of a package build: the output type, the produced package and its file path,
 * the added files, the author, and an optional runtime package with its own path.
 */
using System.Collections.Generic;
using UiPath.NuGet;
using UiPath.Project.ProjectData;

namespace UiPath.Project
{
    public sealed class BuildPackageResult
    {
        public OutputType OutputType { get; set; }
        public Package NuGetPackage { get; set; }
        public string NuGetFilePath { get; set; }
        public IEnumerable<string> AddedFiles { get; set; }

        public string Author { get; set; }

        public Package RuntimePackage { get; set; }

        public string RuntimePackageFilePath { get; set; }
    }
}
