/*
 * A workflow project model whose base is built with null as its first argument and an empty string
 * sequence, and whose custom-template hook yields no template.
 */
using System.Linq;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Shared.Project.ProjectTypes;
using System.IO.Abstractions;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Templates;

namespace UiPath.Studio.ProjectPackager.Packager.Models
{
    public class DetachedProjectModel : WorkflowProjectModel
    {
        /// <summary>
        /// The file system, project, logger, web service file system and local entities services go
        /// straight to the base; only the first argument and the string sequence are fixed here.
        /// </summary>
        public DetachedProjectModel(
            IFileSystem fileSystem,
            IWorkflowProject project,
            IOutputLoggerService outputLoggerService,
            IWebServiceFileSystem webServiceFileSystem,
            ILocalEntitiesService localEntitiesService)
            : base(null, fileSystem, project, Enumerable.Empty<string>(), outputLoggerService, webServiceFileSystem, localEntitiesService)
        {
        }

        /// <summary>
        /// Returns null for every custom template passed in, so this model never builds a template
        /// from one.
        /// </summary>
        protected override IProjectTemplate AddCustomTemplateData(CustomProjectTemplate template) => null;
    }
}
