/*
 * Workflow stream provider that also receives a project directory through Initialize.
 */
using UiPath.TriggersProcessor.LocalTriggers.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public interface IStandaloneWorkflowStreamProvider : IWorkflowStreamProvider
{
    void Initialize(string projectDir);
}
