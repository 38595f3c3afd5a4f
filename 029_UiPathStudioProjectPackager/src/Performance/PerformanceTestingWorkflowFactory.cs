/*
 * Writes a C# bootloader source file into a test project's folder and returns its path, or returns
 * an empty string when no file is written. CreatePerformanceTestingBootloader first rejects
 * unsupported projects. GetWorkflowContent then picks one of two templates, depending on whether
 * the package list holds the UiPathAutomation package at or above UIAutomationMinVersion. It puts
 * a namespace derived from the project name in place of "{0}", and the text is written to disk. A
 * write failure is traced and swallowed, so callers only ever see the empty string.
 */
using System.IO.Abstractions;
using NuGet.Versioning;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.ProjectPackager.Performance;

internal class PerformanceTestingWorkflowFactory : IPerformanceTestingWorkflowFactory
{
    private const string FileName = "PerformanceTestingBootloaderWorkflow";
    private const string UiPathAutomation = "UiPath.UIAutomation.Activities";

    /// <summary>
    /// The floor for the richer template: 24.10.5 qualifies, while 24.10.4 or an unparsable version
    /// gets the plain one.
    /// </summary>
    private static readonly SemanticVersion UIAutomationMinVersion = new SemanticVersion(24, 10, 5);

    private readonly IFileSystem _fileSystem;

    public PerformanceTestingWorkflowFactory(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public string CreatePerformanceTestingBootloader(IWorkflowProject project, string projectName, IEnumerable<ProjectPackage> projectPackages)
    {
        // Legacy projects, and any project whose output type is not Tests, get no file.
        if (IsProjectNotSupported(project)) return string.Empty;

        string? content = GetWorkflowContent(projectName, projectPackages);

        if (string.IsNullOrWhiteSpace(content)) return string.Empty;

        try
        {
            // The file always has the same name in the project directory, so WriteAllText
            // overwrites any earlier bootloader there.
            string path = _fileSystem.Path.Combine(project.ProjectDirectory, FileName + ".cs");
            _fileSystem.File.WriteAllText(path, content);
            return path;
        }
        catch (Exception e)
        {
            e.Trace();
        }

        return string.Empty;
    }

    private bool IsProjectNotSupported(IWorkflowProject workflowProjectModel)
    {
        return workflowProjectModel.TargetFramework == TargetFramework.Legacy || workflowProjectModel.DesignOptions.OutputType != OutputType.Tests;
    }

    private static string? GetWorkflowContent(string projectName, IEnumerable<ProjectPackage> projectPackages)
    {
        string? content;

        // One qualifying entry is enough, even if other entries with the same Id are older.
        if (projectPackages.Any(x => x.Id == UiPathAutomation && HasMinimumUIAutomationVersion(x)))
            content = PerformanceTestingWorkflowTemplates.BootloaderWithUIAutomation;
        else
            content = PerformanceTestingWorkflowTemplates.Bootloader;

        return !string.IsNullOrWhiteSpace(content)
            ? content.Replace("{0}", CodeSourceParseUtil.GenerateValidNamespace(projectName))
            : string.Empty;
    }

    private static bool HasMinimumUIAutomationVersion(ProjectPackage package)
    {
        // A version that fails to parse counts as too old rather than throwing.
        return SemanticVersion.TryParse(package.Version, out SemanticVersion version) && version >= UIAutomationMinVersion;
    }
}
