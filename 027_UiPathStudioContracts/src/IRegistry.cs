/*
 * Exposes the current-user and classes-root hives as IRegistryKey roots.
 */
namespace UiPath.Studio.Contracts
{
    public interface IRegistry
    {
        IRegistryKey CurrentUser { get; }

        IRegistryKey ClassesRoot { get; }
    }
}
