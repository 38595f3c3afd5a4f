using System.Reflection;
using System.Runtime.CompilerServices;

namespace UiPath.Shared
{
    public static class AssemblyNameCache
    {
        private static readonly ConditionalWeakTable<Assembly, string> ShortNames = new ConditionalWeakTable<Assembly, string>();

        /// <summary>
        /// The assembly's simple name ("System.Activities"), read once per assembly; an assembly
        /// that is unloaded is not kept alive by the cache.
        /// </summary>
        public static string GetCachedShortName(this Assembly assembly)
        {
            return ShortNames.GetValue(assembly, a => a.GetName().Name);
        }
    }
}
