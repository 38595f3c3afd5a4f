/*
 * Exposes garbage collection as a single Collect call on an interface.
 */
namespace UiPath.Studio.Contracts.Utils
{
    public interface IGarbageCollectorService
    {
        void Collect();
    }
}
