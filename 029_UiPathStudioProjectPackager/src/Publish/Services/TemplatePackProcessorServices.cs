/*
 * Bundles a template service and a NugetPackageAppendSession.Factory with the project-level
 * services for template packing, each fixed once the constructor has run.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class TemplatePackProcessorServices
    {
        public TemplatePackProcessorServices(
            ITemplateService templateService,
            NugetPackageAppendSession.Factory packageAppendFactory,
            ProjectPackProcessorServices baseServices)
        {
            TemplateService = templateService;
            PackageAppendFactory = packageAppendFactory;
            BaseServices = baseServices;
        }
        
        public ITemplateService TemplateService { get; }
        
        public NugetPackageAppendSession.Factory PackageAppendFactory { get; }
        
        /// <summary>
        /// Root services such as the file system are reached through BaseServices.BaseServices.
        /// </summary>
        public ProjectPackProcessorServices BaseServices { get; }
    }
}
