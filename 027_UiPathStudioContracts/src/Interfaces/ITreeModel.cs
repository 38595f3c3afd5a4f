using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Represents a model with an optional <typeparamref name="TSelf"/> parent and zero or more <typeparamref name="TSelf"/> children.
  /// </summary>
  /// <typeparam name="TSelf">The concrete model type.</typeparam>
  public interface ITreeModel<TSelf> where TSelf : ITreeModel<TSelf>
  {
    /// <summary>
    /// Gets the children collection
    /// </summary>
    /// <param name="refresh">Boolean flag indicating whether to refresh the cached children</param>
    IReadOnlyCollection<TSelf> GetChildren(bool refresh = false);

    /// <summary>
    /// Adds a child to this model. 
    /// </summary>
    /// <param name="child">The child instance to be added to this model.</param>
    void AddChild(TSelf child);

    void ClearChildren();

    void RemoveChild(TSelf child);

    string Name { get; }

    /// <summary>
    /// Gets the parent instance this model is a child of.
    /// </summary>
    TSelf Parent { get; }

    void SyncItem(TSelf otherItem);
  }
}
