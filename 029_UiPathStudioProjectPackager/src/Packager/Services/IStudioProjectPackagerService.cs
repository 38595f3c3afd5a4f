/*
 * Extends the path-based packaging contract with a method that packs a workflow project that is
 * already loaded, so implementers provide both entry points as well as project restore. Version
 * handling follows UpdateProjectVersionEnum, which either persists the version only or persists it
 * and restores.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.DataBaseServer.Services;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Publish;
using UiPath.Studio.ProjectPackager.Publish.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Standalone;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public interface IStudioProjectPackagerService : IProjectPackagerService
    {
        /// <summary>
        /// Unlike PackProjectExternal, this takes no log callback, restore context or token string.
        /// </summary>
        Task<PackResult> PackProject(IWorkflowProject workflowProject, UpdateProjectVersionEnum updateProjectVersion, PublishSettings publishSettings, IProgress<PackingProgress>? progress = null, string? destinationFolder = null, CancellationToken cancellationToken = default);
    }
}
