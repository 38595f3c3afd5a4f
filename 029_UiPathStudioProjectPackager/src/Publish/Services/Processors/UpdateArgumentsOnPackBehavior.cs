/*
 * Fills in argument metadata on a workflow project and its entry points before packing, and clears
 * it again afterwards. Update first reads the main file's arguments and then reads each entry
 * point's. C# files are read through the code-document parser and other files through the workflow
 * argument reader, both via the utilities process. Each file's failure is traced and skipped, so
 * one broken entry point does not stop the rest. Revert sets every argument list back to null.
 */
namespace UiPath.Studio.ProjectPackager.Publish.Services.Processors;

public sealed class UpdateArgumentsOnPackBehavior
{
    private readonly IFileSystem _fileSystem;
    private readonly IUtilitiesInProjectProcess _utilitiesInProjectProcess;

    public UpdateArgumentsOnPackBehavior(IFileSystem fileSystem, IUtilitiesInProjectProcess utilitiesInProjectProcess)
    {
        _fileSystem = fileSystem;
        _utilitiesInProjectProcess = utilitiesInProjectProcess;
    }

    public async Task Update(IWorkflowProject project)
    {
        await UpdateProjectArguments(project);
        await UpdateEntryPointsArguments(project);
    }

    public void Revert(IWorkflowProject project)
    {
        // Revert does not restore earlier values: it sets the arguments to null whatever they were
        // before Update.
        project.SetProjectArguments(null);
        project.EntryPoints?.ForEach(entryPoint => entryPoint.SetArguments(null));
    }

    public async Task UpdateEntryPointsArguments(IWorkflowProject project)
    {
        if (project?.EntryPoints == null)
        {
            return;
        }

        foreach (var entryPoint in project.EntryPoints)
        {
            try
            {
                // Entry point paths are relative, so they are combined with the project directory;
                // for example, "Flows\\Main.xaml" resolves under ProjectDirectory.
                var filePath = _fileSystem.Path.Combine(project.ProjectDirectory, entryPoint.FilePath);
                // "Run.cs" goes to the code-document parser, while "Run.xaml" or any other
                // extension goes to the workflow argument reader.
                var arguments = filePath.HasCSharpExtension()
                    ? await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(filePath)
                    : await _utilitiesInProjectProcess.GetWorkflowArguments(filePath, true);
                entryPoint.SetArguments(arguments);
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }
    }

    private async Task UpdateProjectArguments(IWorkflowProject project)
    {
        string mainPath = project.MainPath;
        // A null or missing main file leaves the project arguments untouched rather than clearing
        // them.
        if (mainPath is not null && _fileSystem.File.Exists(mainPath))
        {
            try
            {
                IEnumerable<WorkflowArgumentInfo> projectArgument = [];

                // A main file that is neither .xaml nor C# matches no branch, so its project
                // arguments are never set.
                if (mainPath.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                {
                    projectArgument = await _utilitiesInProjectProcess.GetWorkflowArguments(mainPath, true);
                    project.SetProjectArguments(projectArgument);
                }

                if (mainPath.HasCSharpExtension())
                {
                    projectArgument = await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(mainPath);
                    project.SetProjectArguments(projectArgument);
                }
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }
    }
}
