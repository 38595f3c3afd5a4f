/*
 * Exposes an IServiceLocator through one read-only property.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Contracts
{
    public interface IServiceLocatorExposer
    {
        IServiceLocator ServiceLocator { get; }
    }
}
