/*
 * Refreshes the argument metadata stored on a workflow project before publishing, first for the
 * main file and then for each entry point, and can clear it all again through Revert. Arguments
 * are read through the in-project utilities: files with a C# extension are parsed as code
 * documents, and other files are read as workflows. Each lookup failure is traced and swallowed,
 * which leaves that item's earlier arguments in place.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UiPath.Project;
using UiPath.Studio.Plugin.Workflow.Contracts.CodedWorkflows.ObjectContracts;
using UiPath.Studio.Plugin.Workflow.Contracts.Services;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowHandling;
using UiPath.Studio.Plugin.Workflow.Services.Interfaces;
using UiPath.Studio.Plugin.Workflow.Shared.Extensions;
using UiPath.Shared;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Processors
{
    public sealed class UpdateArgumentsOnPublishBehavior
    {
        private readonly IFileSystem _fileSystem;
        private readonly IUtilitiesInProjectProcess _utilitiesInProjectProcess;

        public UpdateArgumentsOnPublishBehavior(IFileSystem fileSystem, IUtilitiesInProjectProcess utilitiesInProjectProcess)
        {
            _fileSystem = fileSystem;
            _utilitiesInProjectProcess = utilitiesInProjectProcess;
        }

        public async Task Update(IWorkflowProject project)
        {
            await UpdateProjectArguments(project);
            await UpdateEntryPointsArguments(project);
        }

        public void Revert(IWorkflowProject project)
        {
            // Null clears the stored arguments, undoing what Update set on the project and on
            // every entry point.
            project.SetProjectArguments(null);

            project.EntryPoints?.ForEach(entryPoint => entryPoint.SetArguments(null));
        }

        public async Task UpdateEntryPointsArguments(IWorkflowProject project)
        {
            if (project?.EntryPoints == null)
                return;

            foreach (var entryPoint in project.EntryPoints)
            {
                // The try wraps each entry point separately, so one unreadable file does not stop
                // the remaining entry points from updating.
                try
                {
                    // Entry point paths are relative to the project directory; for example,
                    // ProjectDirectory Proj and FilePath Run.cs combine to Proj, the separator,
                    // then Run.cs, which takes the code-document branch.
                    var entryPointFullPath = _fileSystem.Path.Combine(project.ProjectDirectory, entryPoint.FilePath);
                    var arguments = entryPointFullPath.HasCSharpExtension()
                        ? await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(entryPointFullPath)
                        : await _utilitiesInProjectProcess.GetWorkflowArguments(entryPointFullPath, true);
                    entryPoint.SetArguments(arguments);
                }
                catch (Exception exception)
                {
                    exception.Trace();
                }
            }
        }

        private async Task UpdateProjectArguments(IWorkflowProject project)
        {
            var mainPath = project.MainPath;
            // MainPath is checked as given, without combining it with the project directory, and a
            // null or missing path leaves the project arguments untouched.
            if (mainPath != null && _fileSystem.File.Exists(mainPath))
            {
                try
                {
                    IEnumerable<WorkflowArgumentInfo> arguments = new List<WorkflowArgumentInfo>();
                    // Only .xaml and C# main files set arguments, so a main file with any other
                    // extension leaves the project arguments as they were.
                    if (mainPath.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                    {
                        arguments = await _utilitiesInProjectProcess.GetWorkflowArguments(mainPath, true);
                        project.SetProjectArguments(arguments);
                    }

                    if (mainPath.HasCSharpExtension())
                    {
                        arguments = await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(mainPath);
                        project.SetProjectArguments(arguments);
                    }
                }
                catch (Exception e)
                {
                    e.Trace();
                }
            }
        }
    }
}
