using System;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    /// <summary>
    /// Publish step that prepares forms runtime data and hands back its cleanup.
    /// </summary>
    public interface IFormsPublishProcessor
    {
        /// <summary>
        /// Determines whether the config has forms runtime data and if it does need to generate forms runtime info
        /// </summary>
        bool ConfigHasFormsRuntimeData { get; set; }
        /// <summary>
        /// Dispose the result after packaging to delete the generated files; the result may be
        /// null.
        /// </summary>
        Task<IDisposable> SetupAsync(IWorkflowProjectModel workflowProject, ProjectPublishSettings settings);
    }
}
