using System.IO;
using System.Linq;
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

/// <summary>
/// Takes out of the project file what a test pack saved into it and whose files the pack has
/// deleted since (the generated setup workflows, templated test cases, coverage-merge workflow and
/// performance-testing bootloader): entry points, file entries and those two paths.
/// </summary>
internal static class ProjectFileCleanup
{
    public static void Cleanup(string projectFilePath)
    {
        if (!File.Exists(projectFilePath))
            return;

        var repository = new WorkflowProjectRepository();
        var project = repository.OpenProjectFromPath(projectFilePath);
        bool Gone(string file) => !string.IsNullOrEmpty(file) && !File.Exists(Path.Combine(project.ProjectDirectory, file));

        var entryPoints = project.EntryPoints.Where(e => Gone(e.FilePath)).ToList();
        entryPoints.ForEach(e => project.EntryPoints.Remove(e));
        var fileInfos = project.DesignOptions?.FileInfoCollection?.RemoveAll(f => Gone(f.FileName)) ?? 0;
        var coverageMerge = Gone(project.CoverageMergeWorkflowPath);
        var bootloader = Gone(project.PerformanceTestingBootloaderPath);
        if (coverageMerge)
            project.CoverageMergeWorkflowPath = null;
        if (bootloader)
            project.PerformanceTestingBootloaderPath = null;

        if (entryPoints.Count > 0 || fileInfos > 0 || coverageMerge || bootloader)
            repository.Save(project);
    }
}
