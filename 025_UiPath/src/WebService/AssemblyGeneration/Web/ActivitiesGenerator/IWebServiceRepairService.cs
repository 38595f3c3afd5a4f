using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;

namespace UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator
{
    /// <summary>
    /// Service responsible for repairing/regenerating web service assemblies of a project.
    /// </summary>
    public interface IWebServiceRepairService
    {
        /// <summary>
        /// Repairs all web service assemblies of the given project.
        /// </summary>
        Task RepairAllServicesAsync(IWorkflowProject project, System.IProgress<string> progress, CancellationToken cancellationToken = default);
    }
}
