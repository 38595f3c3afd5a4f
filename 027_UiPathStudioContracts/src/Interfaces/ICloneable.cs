namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Marks a class creating a clone of itself if the ability is requested.
  /// </summary>
  /// <typeparam name="T">The type of the clone.</typeparam>
  public interface ICloneable<out T>
  {
    /// <summary>
    /// Creates a deep copy of the object.
    /// </summary>
    /// <returns>A deep copy of the object.</returns>
    T Clone();
  }
}
