/*
 * Supplies a project version service whose version mode is AutoPatch, whatever publish settings
 * are passed.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Workflow.Shared.Testing;

public sealed class QAProjectVersionService : IProjectVersionService
{
    ProjectVersionMode IProjectVersionService.GetVersionMode(PublishSettings settings) => ProjectVersionMode.AutoPatch;
}
