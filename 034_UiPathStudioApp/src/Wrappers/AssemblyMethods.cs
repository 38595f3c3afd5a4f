/*
 * Loads an assembly by name through an interface, so callers do not call Assembly.Load directly.
 */
using System.Reflection;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class AssemblyMethods : IAssemblyMethods
    {
        public Assembly Load(string assemblyString)
        {
            return Assembly.Load(assemblyString);
        }
    }
}
