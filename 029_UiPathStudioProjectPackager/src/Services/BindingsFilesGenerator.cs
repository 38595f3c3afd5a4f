/*
 * Generates a project's package bindings file from its workflows and C# source files, leaving out
 * files excluded from compilation. The file provider must be initialized with the project before
 * its lists are read; the output file path and the project folder both come from the internal
 * project.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Project;
using UiPath.Shared.Extensions;
using UiPath.WorkflowCompiler.Bindings.Common;
using UiPath.WorkflowCompiler.Bindings.Services;
using Path = System.IO.Path;

namespace UiPath.Studio.ProjectPackager.Services;

internal class BindingsFilesGenerator
{
    private readonly IProjectFilesProvider _workflowsProvider;
    private readonly IPackageBindingsGeneratorService _bindingsGenerator;

    public BindingsFilesGenerator(
        IProjectFilesProvider _workflowsProvider,
        IPackageBindingsGeneratorService _bindingsGenerator)
    {
        this._workflowsProvider = _workflowsProvider;
        this._bindingsGenerator = _bindingsGenerator;
    }

    public async Task GenerateAsync(IWorkflowProjectModel? project, IEnumerable<string>? excludedFromCompilation = null)
    {
        // A null project does nothing and raises no error.
        if (project is null)
        {
            return;
        }

        _workflowsProvider.Initialize(project.InternalProject, excludedFromCompilation ?? []);

        // Workflows whose normalized paths are equal are passed once, keeping the first one.
        var workflows = _workflowsProvider
                        .GetWorkflows()
                        .DistinctBy(x => x.NormalizePath());

        var codedFiles = _workflowsProvider.GetCSharpSourceFiles();
        // Throws when the project file path gives no folder, for example a root path such as C:\.
        await _bindingsGenerator.GeneratePackageBindingsFile(workflows.ToList(), codedFiles.ToList(),
            project.InternalProject.PackageBindingsFilePath,  Path.GetDirectoryName(project.InternalProject.FilePath) ?? throw new System.InvalidOperationException("Folder path not defined"));
    }
}
