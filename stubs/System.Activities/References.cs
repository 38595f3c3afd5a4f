// Stand-in for System.Activities.References (the workflow runtime's compiler references): one
// Roslyn metadata reference per assembly file, made once and shared by every compilation.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.CodeAnalysis;

namespace System.Activities
{
    public static class References
    {
        private static readonly ConcurrentDictionary<string, MetadataReference> Cache = new ConcurrentDictionary<string, MetadataReference>(StringComparer.OrdinalIgnoreCase);

        public static MetadataReference GetReference(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }
            if (assembly.IsDynamic || string.IsNullOrEmpty(assembly.Location))
            {
                throw new ArgumentException($"The assembly '{assembly.GetName().Name}' has no file to refer to.", nameof(assembly));
            }
            return Cache.GetOrAdd(assembly.Location, location => MetadataReference.CreateFromFile(location));
        }
    }
}
