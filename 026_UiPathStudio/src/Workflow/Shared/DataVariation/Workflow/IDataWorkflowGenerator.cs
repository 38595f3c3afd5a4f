/*
 * Contracts for building a data workflow from a setup file for a variation file. The repository
 * answers HasSetup and returns a generator per DataVariationType, and the entity and test data
 * queue interfaces add no members.
 */
using UiPath.Project;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Workflow;

public interface IDataWorkflowGenerator
{
    bool GenerateDataWorkflow(string setupFilePath, string variationFileRelativePath, IWorkflowProject project);
}

public interface IWorkflowGeneratorRepositoryService
{
    bool HasSetup(DataVariationType dataVariationType);
    IDataWorkflowGenerator Get(DataVariationType dataVariationType);
}

public interface IEntitiesDataWorkflowGenerator : IDataWorkflowGenerator
{
}

public interface ITestDataQueueWorkflowGenerator : IDataWorkflowGenerator
{
}
