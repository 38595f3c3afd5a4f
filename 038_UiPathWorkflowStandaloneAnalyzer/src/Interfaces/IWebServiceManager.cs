using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;

namespace UiPath.Workflow.StandaloneAnalyzer.Interfaces
{
    /// <summary>
    /// Finds and regenerates the assemblies of a project's web service references.
    /// </summary>
    internal interface IWebServiceManager
    {
        string GetGeneratedAssemblyPath(ProjectWebServiceData webService, string projectLocalFolder);
        Task<GenerationStatus> RepairServiceAsync(ProjectWebServiceData projectWebServiceData, IWorkflowProject workflowProject);
    }
}
