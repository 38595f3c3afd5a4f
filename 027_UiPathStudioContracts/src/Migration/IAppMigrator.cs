using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Migration
{
  /// <summary>
  /// Handles migrations to app state between versions
  /// </summary>
  public interface IAppMigrator
  {
    /// <summary>
    /// Applies consecutive migrations
    /// </summary>
    /// <param name="migrations"></param>
    Task Apply(IReadOnlyCollection<IAppMigration> migrations);
  }
}
