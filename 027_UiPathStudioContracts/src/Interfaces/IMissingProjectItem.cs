namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Represents an Studio Project item that has been deleted from disk
  /// </summary>
  public interface IMissingProjectItem: IProjectItem
  {
    /// <summary>
    /// The absolute path the item is expected to be 
    /// </summary>
    string MissingLocation { get; }
  }
}
