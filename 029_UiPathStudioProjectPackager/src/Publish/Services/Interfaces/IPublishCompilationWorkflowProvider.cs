/*
 * Contract for a provider that is initialized with a project and files excluded from compilation,
 * lists workflows and C# sources, and can inject or reset extra workflows.
 */
using System.Collections.Generic;
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public interface IPublishCompilationWorkflowProvider
    {
        void ResetInjectedWorkflows();

        IEnumerable<string> GetCSharpSourceFiles();

        IEnumerable<string> GetWorkflows();

        void InjectWorkflows(IEnumerable<string> workflows);

        void Initialize(IWorkflowProject project, IEnumerable<string> excludedFromCompilation);
    }
}
