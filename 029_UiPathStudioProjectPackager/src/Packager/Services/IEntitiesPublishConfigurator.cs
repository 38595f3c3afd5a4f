/*
 * Contract for preparing entity assemblies before a publish and deleting the temporary files
 * afterwards.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public interface IEntitiesPublishConfigurator
    {
        Task SetupAsync(Contracts.IProject project, ProjectPublishSettings settings, CancellationToken ct = default);
        void Cleanup();
    }
}
