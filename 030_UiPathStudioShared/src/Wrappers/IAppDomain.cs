using System.Reflection;

namespace UiPath.Studio.Shared.Wrappers
{
    /// <summary>
    /// Wraps an app domain down to listing its assemblies.
    /// </summary>
    public interface IAppDomain
    {
        Assembly[] GetAssemblies();
    }
}
