/*
 * Contract for asynchronously producing test-case metadata from an RPA project model and a
 * separate tests project.
 */
using UiPath.Studio.Contracts.Project;
using UiPath.Project;
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;

public interface ITestCasesMetadataBuilder
{
    Task GenerateProjectTestCaseMetadataAsync(IWorkflowProjectModel rpaProjectModel, IWorkflowProject testsProject, CancellationToken token = default);
}
