/*
 * Turns test case file infos into execution template merge requests, one per info. Each request's
 * template path is resolved through GetExecutionTemplatePath using the project and package
 * resolver. The workflow path is the file under the project directory, and the output path keeps
 * its name under outputDirectory. ToList makes the mapping eager, so template resolution runs and
 * a FileNotFoundException surfaces when GenerateMergeRequests is called.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.Workflow.Shared.ExecutionTemplates;

public class ExecutionTemplateMergeRequestFactory
{
    private readonly IFileSystem _fileSystem;
    private readonly IPackagePathResolver _packagePathResolver;
    private readonly IWorkflowProject _project;

    public ExecutionTemplateMergeRequestFactory(IWorkflowProject project, IFileSystem fileSystem, IPackagePathResolver packagePathResolver)
    {
        _fileSystem = fileSystem;
        _packagePathResolver = packagePathResolver;
        _project = project;
    }

    public IEnumerable<ExecutionTemplateMergeRequest> GenerateMergeRequests(IReadOnlyCollection<TestCaseFileInfo> testCaseFileInfos, string outputDirectory) =>
        testCaseFileInfos.Select(i =>
        {
            var workflowFileName = i.FileName;

            // For "Tests/Login.cs" the output becomes "Tests/Login.xaml", while WorkflowPath still
            // points at the .cs file.
            if (workflowFileName.HasCSharpExtension())
            {
                workflowFileName = workflowFileName.RemoveExtension(".cs").AddExtension(".xaml");
            }

            return new ExecutionTemplateMergeRequest
            {
                TemplatePath = _fileSystem.GetExecutionTemplatePath(
                    i.ExecutionTemplatePath,
                    i.ExecutionTemplateType,
                    _project,
                    _packagePathResolver),
                Type = i.ExecutionTemplateType.GetValueOrDefault(),
                WorkflowPath = _fileSystem.Path.Combine(_project.ProjectDirectory, i.FileName),
                OutputPath = _fileSystem.Path.Combine(outputDirectory, workflowFileName),
                InvokeIsolated = i.ExecutionTemplateInvokeIsolated ?? false
            };
        }).ToList();
}
