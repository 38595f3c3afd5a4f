/*
 * Prepares local triggers for publishing. SetupAsync calls ProcessTriggers only when the profile's
 * LocalTriggers flag is on and the trigger service endpoint reports that the project's main file
 * needs local trigger processing.
 */
using System;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Publish.Services;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Workflow.Shared.Triggers;
using UiPath.WorkflowCompiler.Bindings.Common;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public partial class LocalTriggersPublishConfigurator : ILocalTriggersPublishConfigurator
{
    private readonly IFileSystem _fileSystem;
    private readonly IProfile _profile;
    private readonly IProjectFilesProvider _publishCompilationWorkflowProvider;
    private readonly ITriggerServiceShellEndpoint _triggerServiceShellEndpoint;
    private readonly ILocalTriggersTransformServiceShellEndpoint _triggerTransformServiceShellEndpoint;

    public LocalTriggersPublishConfigurator(IFileSystem fileSystem, IProfile profile,
        IProjectFilesProvider publishCompilationWorkflowProvider,
        Func<ITriggerServiceShellEndpoint> triggerServiceShellEndpoint,
        Func<ILocalTriggersTransformServiceShellEndpoint> localTriggersBuilderServiceShellEndpoint)
    {
        _fileSystem = fileSystem;
        _profile = profile;
        _publishCompilationWorkflowProvider = publishCompilationWorkflowProvider;
        // Each factory is called once, at construction, so an instance keeps the endpoints it got
        // then; the trigger endpoint may be null, which SetupAsync treats as no processing needed.
        _triggerServiceShellEndpoint = triggerServiceShellEndpoint();
        _triggerTransformServiceShellEndpoint = localTriggersBuilderServiceShellEndpoint();
    }

    public async Task SetupAsync(IWorkflowProjectModel projectModel, IWorkflowProject project,
        CancellationToken ct = default)
    {
        // The profile flag is checked first, so the endpoint is queried only when the feature is
        // enabled.
        var shouldProcess = _profile.GetFlag("LocalTriggers");
        if (shouldProcess)
        {
            // With a null endpoint the coalescing falls back to a completed false task, so the
            // await never receives a null task.
            shouldProcess = await (_triggerServiceShellEndpoint?.NeedsLocalTriggersProcessing(projectModel.InternalProject.MainPath) ?? Task.FromResult(false));
        }

        if (shouldProcess)
        {
            await ProcessTriggers(projectModel, ct);
        }
    }
}
