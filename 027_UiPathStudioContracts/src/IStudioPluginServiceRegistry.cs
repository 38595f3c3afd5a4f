/*
 * Registers with a service locator for the current profile and returns a bool.
 */
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.Contracts
{
    public interface IStudioPluginServiceRegistry
    {
        bool Register(IServiceLocator serviceLocator, IProfile currentProfile);
    }
}
