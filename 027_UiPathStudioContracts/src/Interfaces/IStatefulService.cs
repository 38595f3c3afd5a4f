using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Represents a service that can store its state and be reset.
  /// </summary>
  public interface IStatefulService
  {
    /// <summary>
    /// Clears the temporary state of the service.
    /// </summary>
    Task ClearState();
  } 
}
