/*
 * Creates named mutexes, reporting through createdNew whether one was new, and hashes names.
 */
namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IMutexFactory
    {
        IMutex Create(bool initiallyOwned, string name, out bool createdNew);
        string GetHashedName(string name);
    }
}
