/*
 * Wraps loading an assembly by its name string.
 */
using System.Reflection;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IAssemblyMethods
    {
        Assembly Load(string assemblyString);
    }
}
