/*
 * Project version service that ignores the publish settings and always reports AutoLatest as the
 * version mode.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Plugin.Workflow.Shared.Services;

public sealed class QAProjectVersionService : IProjectVersionService
{
    ProjectVersionMode IProjectVersionService.GetVersionMode(PublishSettings settings)
    {
        return ProjectVersionMode.AutoLatest;
    }
}
