using System.Threading.Tasks;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Defines a service that can be initiliazed by calling the
/// <see cref="M:UiPath.Studio.CodedWorkflow.Shared.Interfaces.ICanBeInitialized.InitializeAsync"/> method.
/// </summary>
public interface ICanBeInitialized
{
    /// <summary>
    /// Initializes the service/class
    /// </summary>
    /// <returns></returns>
    Task InitializeAsync();
}
