/*
 * Saves documents and reloads the project; ReloadAsync defaults to saveProject true and
 * reloadFromDisk false.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Project
{
  public interface IProjectReloader
  {
    Task SaveDocumentsAsync();

    Task ReloadAsync(bool saveProject = true, bool reloadFromDisk = false);
  }
}
