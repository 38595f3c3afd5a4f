/*
 * Finds the project's unused dependencies asynchronously, with cancellation support. It also says
 * whether the action that removes dependencies can run.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Contracts.PackageOperations
{
  public interface IPackageOperationsService
  {
    Task<IEnumerable<ProjectPackage>> GetUnusedDependencies(CancellationToken cancellationToken);

    bool GetRemoveDependenciesCanExecute();
  }
}
