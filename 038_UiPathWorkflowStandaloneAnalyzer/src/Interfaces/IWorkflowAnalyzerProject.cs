using System;
using UiPath.Analyzer.Shared.Args;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;

namespace UiPath.Workflow.StandaloneAnalyzer.Interfaces
{
    /// <summary>
    /// Reads a project, restores its packages and gives the work item to analyze with the
    /// assemblies the workflows use.
    /// </summary>
    internal interface IWorkflowAnalyzerProject
    {
        Task<(ProjectWorkItem, string[])> LoadProject(string projectJsonPath, PackageRestoreContext packageRestoreContext,
            AnalyzerAction action, Local.ILocalAnalyzerContext context);
    }
}
