/*
 * Declares a settable forms-runtime-data flag and an async setup step for a project and its
 * publish settings, returning an IDisposable.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public interface IFormsPackProcessor
    {
        bool ConfigHasFormsRuntimeData { get; set; }

        Task<IDisposable> SetupAsync(IWorkflowProjectModel workflowProject, ProjectPublishSettings settings);
    }
}
