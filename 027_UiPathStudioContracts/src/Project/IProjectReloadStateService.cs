/*
 * Holds a context made of new and newly installed packages and reports the incompatible ones. It
 * can restore the original project or try to update the current one, returning success;
 * ClearContext drops the stored context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Contracts.Project
{
  public interface IProjectReloadStateService
  {
    void NewContext(IEnumerable<ProjectPackage> newPackages, IEnumerable<ProjectPackage> newInstalledPackages);

    void ClearContext();

    IEnumerable<ProjectPackage> GetIncompatiblePackages();

    Task RestoreOriginalProjectAsync();

    Task<bool> TryUpdateCurrentProject();
  }
}
