using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Migration
{
  /// <summary>
  /// Represents a single migration
  /// </summary>
  public interface IAppMigration
  {
    /// <summary>
    /// Unique id of the migration
    /// </summary>
    string Id { get; }

    /// <summary>
    /// Applies the migration
    /// </summary>
    /// <returns>True if the migration was successful</returns>
    Task<bool> Apply();
  }
}
