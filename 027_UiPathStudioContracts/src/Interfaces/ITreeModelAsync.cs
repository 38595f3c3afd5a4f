using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Represents a model which an async children retrieval
  /// </summary>
  /// <typeparam name="TSelf">The concrete model type.</typeparam>
  public interface ITreeModelAsync<TSelf> : ITreeModel<TSelf>
    where TSelf : ITreeModel<TSelf>
  {
    /// <summary>
    /// Gets the children collection
    /// </summary>
    /// <param name="refresh">Boolean flag indicating whether to refresh the cached children</param>
    Task<IReadOnlyCollection<TSelf>> GetChildrenAsync(bool refresh = false);
  }
}
