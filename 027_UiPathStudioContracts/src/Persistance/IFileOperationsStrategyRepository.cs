/*
 * Strategies are registered under an extension but are looked up by a full path, not by the
 * extension.
 */
using UiPath.Studio.Contracts.Persistance;

namespace UiPath.Studio.Contracts.Persistance
{
  public interface IFileOperationsStrategyRepository
  {
    void RegisterStrategy(IFileOperationsStrategy strategy, string extension);
    IFileOperationsStrategy GetStrategy(string path);
  }
}
