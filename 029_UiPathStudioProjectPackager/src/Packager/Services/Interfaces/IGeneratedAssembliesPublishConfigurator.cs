/*
 * Contract for copying generated assemblies into a project for publishing, then removing them.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;

public interface IGeneratedAssembliesPublishConfigurator
{
    Task SetupAsync(Contracts.IProject project, CancellationToken ct = default);
    void Cleanup();
}
