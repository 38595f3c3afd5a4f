/*
 * Makes sure a generated triggers workflow joins the set of workflows compiled for publishing.
 * SetupAsync first tries a shortcut: an app that already has the generated file on disk injects it
 * directly. Otherwise ProcessTriggers scans the project's non-C# files and indexes their trigger
 * models through the trigger transform. It creates a transform only when the start triggers share
 * exactly one type. The transform reads workflow contents through the stream provider and writes
 * the generated workflow to the same fixed path. SetupAsync then injects that file if it was
 * reported as generated and exists.
 */
using System.IO;
using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Project;
using UiPath.Shared.Extensions;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Shared.Triggers;
using UiPath.Studio.Workflow.Shared.Extensions;
using UiPath.Studio.Workflow.Shared.Triggers;
using UiPath.TriggersProcessor.LocalTriggers;
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;
using UiPath.TriggersProcessor.LocalTriggers.Models;
using UiPath.WorkflowCompiler.Bindings.Common;
using Console = System.Console;
using TransformResult = UiPath.TriggersProcessor.LocalTriggers.Models.TransformResult;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public class StandaloneTriggersPublishConfigurator : ILocalTriggersPublishConfigurator
{
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Receives the generated trigger workflow, so it is compiled together with the rest of the
    /// project.
    /// </summary>
    private IProjectFilesProvider _publishCompilationWorkflowProvider;
    private readonly ITriggerTransform _triggerTransform;
    private readonly IStandaloneWorkflowStreamProvider _standaloneWorkflowStreamProvider;
    private readonly IPackagerDatabaseSessionFactory _dbServerFactory;

    public StandaloneTriggersPublishConfigurator(IFileSystem fileSystem,
                                                 IProjectFilesProvider publishCompilationWorkflowProvider,
                                                 ITriggerTransform triggerTransform,
                                                 IStandaloneWorkflowStreamProvider standaloneWorkflowStreamProvider,
                                                 IPackagerDatabaseSessionFactory dbServerFactory)
    {
        _fileSystem = fileSystem;
        _publishCompilationWorkflowProvider = publishCompilationWorkflowProvider;
        _triggerTransform = triggerTransform;
        _standaloneWorkflowStreamProvider = standaloneWorkflowStreamProvider;
        _dbServerFactory = dbServerFactory;
    }

    public async Task SetupAsync(IWorkflowProjectModel projectModel,
                                 IWorkflowProject project,
                                 CancellationToken ct = default)
    {
        var generatedTriggersPath = GetGeneratedTriggersPath(projectModel.Directory);

        // Only apps take this shortcut, and they skip trigger processing entirely. Other projects
        // always go through ProcessTriggers, even when the generated file already exists.
        if (project.IsApp && _fileSystem.File.Exists(generatedTriggersPath))
        {
            _publishCompilationWorkflowProvider.InjectWorkflows([generatedTriggersPath]);
            return;
        }

        var result = await ProcessTriggers(projectModel, ct);

        // Injection needs three things: the result says Generated, it carries a path, and a file
        // exists at that path. A null result, or any one of these missing, leaves the compilation
        // set unchanged.
        if ((result?.Generated ?? false) && result.GeneratedWorkflowAbsolutePath != null && _fileSystem.File.Exists(result.GeneratedWorkflowAbsolutePath))
        {
            _publishCompilationWorkflowProvider.InjectWorkflows([result.GeneratedWorkflowAbsolutePath]);
        }
    }

    private async Task<StudioTransformResult> ProcessTriggers(
        IWorkflowProjectModel projectModel,
        CancellationToken ct)
    {
        // The transform reads the workflows through the stream provider, relative to the project.
        _standaloneWorkflowStreamProvider.Initialize(projectModel.Directory);

        // Takes every file under the project directory, recursively, except C# files and files
        // whose project-relative path is listed in IgnoredFiles. When IgnoredFiles is null the
        // pattern `is not true` sees null, so no file is excluded. The query is lazy and runs when
        // ToList is called below.
        var relativeWorkflowPaths = _fileSystem.Directory.GetFiles(projectModel.Directory, "*", SearchOption.AllDirectories)
            .Where(f => !f.HasCSharpExtension() && projectModel.IgnoredFiles?.Contains(PathExtensions.MakeRelative(f, projectModel.Directory)) is not true)
            .Select(w => CreateWorkflowInfo(w, projectModel.Directory));

        var triggerInfo = await _triggerTransform.GetIndexTriggerModels(projectModel.TriggersFolderPath, relativeWorkflowPaths.ToList());

        // Counts distinct trigger types among the models that have a Start. Zero types, or two or
        // more (for example, one model with type A and another with type B), take this return.
        // That return wraps each model from ParsedTrigger.CreateFromModel, and no transform is
        // created.
        if (triggerInfo.Where(m => m.Start != null).Select(m => m.Start.TriggerType).Distinct().Count() != 1)
        {
            return new(triggerInfo.Select(m => new TransformResult(true, null, null, null, ParsedTrigger.CreateFromModel(m))).ToList());
        }

        // First cannot fail here, because the check above proves at least one model has a Start.
        // Its relative workflow path is joined onto the project directory.
        var absoluteWorkflowPath = _fileSystem.Path.Combine(projectModel.Directory, triggerInfo.First(m => m.Start != null).TriggerWorkflowPath);

        // The output goes to the same fixed path that SetupAsync checks for apps.
        var transform = await _triggerTransform.CreateTransform(projectModel.TriggersFolderPath,
                                                                GetGeneratedTriggersPath(projectModel.Directory),
                                                                absoluteWorkflowPath,
                                                                _standaloneWorkflowStreamProvider,
                                                                triggerInfo,
                                                                true,
                                                                ct);

        return transform;
    }

    private string GetGeneratedTriggersPath(string projectPath)
    {
        // A fixed location under the project root. Both the app shortcut and the transform output
        // use it.
        return _fileSystem.Path.Combine(projectPath, TriggerConstants.GeneratedWorkflowRelativePath);
    }

    private InputWorkflowInfo CreateWorkflowInfo(string workflowPath, string projectPath)
    {
        DateTime modified;
        try
        {
            modified = _fileSystem.File.GetLastWriteTime(workflowPath);
        }
        catch (Exception)
        {
            // If the timestamp can't be read, for example because the file vanished after
            // enumeration, the current time is used. The workflow is still indexed instead of the
            // whole scan failing.
            modified = DateTime.Now;
        }

        // RelativePath has the same project-relative form that the IgnoredFiles filter compares
        // against.
        return new InputWorkflowInfo()
        {
            RelativePath = PathExtensions.MakeRelative(workflowPath, projectPath),
            LastModified = modified
        };
    }
}
