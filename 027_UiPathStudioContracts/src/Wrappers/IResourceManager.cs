/*
 * Looks up a resource string by its name.
 */
namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IResourceManager
    {
        string GetString(string name);
    }
}
