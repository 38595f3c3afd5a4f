/*
 * Reads argument metadata from a project's main file and from each entry point, and stores it on
 * the project; Revert clears it again. Update runs the main-file pass first, then the entry-point
 * pass with no assembly paths. Reads go through the injected IWorkflowArgumentsExtractor, and file
 * checks go through the injected IFileSystem. An exception while reading one file is traced and
 * swallowed, so the other files still get updated.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.ActivitiesInformation;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Workflow.Shared.Contracts;

namespace UiPath.WorkflowCompiler.Core.Services;

public sealed class UpdateArgumentsOnPackBehavior
{
    private readonly IFileSystem _fileSystem;
    private readonly IWorkflowArgumentsExtractor _utilitiesInProjectProcess;

    public UpdateArgumentsOnPackBehavior(IFileSystem fileSystem, IWorkflowArgumentsExtractor utilitiesInProjectProcess)
    {
        _fileSystem = fileSystem;
        _utilitiesInProjectProcess = utilitiesInProjectProcess;
    }

    public async Task Update(IWorkflowProject project)
    {
        await UpdateProjectArguments(project);
        await UpdateEntryPointsArguments(project, null);
    }

    /// <summary>
    /// Sets the project arguments and every entry point's arguments to null; a null EntryPoints
    /// list is skipped.
    /// </summary>
    public void Revert(IWorkflowProject project)
    {
        project.SetProjectArguments(null);
        project.EntryPoints?.ForEach(entryPoint => entryPoint.SetArguments(null));
    }

    public async Task UpdateEntryPointsArguments(IWorkflowProject project, IEnumerable<string>? assemblyPaths = null)
    {
        if (project?.EntryPoints == null)
            return;

        foreach (var entryPoint in project.EntryPoints)
        {
            try
            {
                // Looks first under the generated content directory and falls back to the path
                // relative to the project directory when no file exists there.
                var path = _fileSystem.Path
                    .Combine(project.ProjectDirectory, project.GeneratedContentDirectory, entryPoint.FilePath)
                    .ConvertToNativePath();

                if (!_fileSystem.File.Exists(path))
                {
                    path = _fileSystem.Path
                        .Combine(project.ProjectDirectory, entryPoint.FilePath)
                        .ConvertToNativePath();
                }

                IReadOnlyCollection<WorkflowArgumentInfo> args;
                // C# entry points use the code-document reader with the given assembly paths; any
                // other file uses the workflow reader.
                if (path.HasCSharpExtension())
                {
                    args = await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(path, null, assemblyPaths);
                }
                else
                {
                    args = await _utilitiesInProjectProcess.GetWorkflowArguments(path);
                }


                entryPoint.SetArguments(args);
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }
    }

    public async Task UpdateProjectArguments(IWorkflowProject project)
    {
        var mainPath = project.MainPath;

        // Nothing is set when the main path is null or the file is missing, so any earlier project
        // arguments stay in place.
        if (mainPath == null || !_fileSystem.File.Exists(mainPath))
        {
            return;
        }

        try
        {
            IEnumerable<WorkflowArgumentInfo> args = new List<WorkflowArgumentInfo>();
            // A main file that is neither .xaml nor C# leaves the project arguments unchanged,
            // because the initial empty list is never stored.
            if (mainPath.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
            {
                args = await _utilitiesInProjectProcess.GetWorkflowArguments(mainPath);
                project.SetProjectArguments(args);
            }

            if (mainPath.HasCSharpExtension())
            {
                args = await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(mainPath);
                project.SetProjectArguments(args);
            }
        }
        catch (Exception e)
        {
            e.Trace();
        }
    }
}
