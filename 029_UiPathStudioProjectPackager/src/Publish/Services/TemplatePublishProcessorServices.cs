/*
 * Groups the template service and a factory for NuGet package append sessions with the
 * project-level wrapper, for use when publishing a template.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class TemplatePublishProcessorServices
    {
        public TemplatePublishProcessorServices(ITemplateService templateService, 
            NugetPackageAppendSession.Factory packageAppendFactory,
            ProjectPublishProcessorServices baseServices)
        {
            TemplateService = templateService;
            PackageAppendFactory = packageAppendFactory;
            
            BaseServices = baseServices;
        }

        public ITemplateService TemplateService { get; }
        
        public NugetPackageAppendSession.Factory PackageAppendFactory { get; }

        /// <summary>
        /// Gives access to project-wide services; the root publish services sit one step further,
        /// at BaseServices.BaseServices.
        /// </summary>
        public ProjectPublishProcessorServices BaseServices { get; }
    }
}
