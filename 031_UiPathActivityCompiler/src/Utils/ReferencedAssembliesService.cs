/*
 * Collects loaded assemblies keyed by simple name, first from the assembly names given to the
 * constructor and then from AssemblyReference objects, and returns them as an array. Loading goes
 * through SafeAssemblyLoader, whose methods trace any load failure and return null, so a bad entry
 * is skipped rather than thrown.
 */
using System;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UiPath.ActivityCompiler.Utils
{
    internal class ReferencedAssembliesService : IReferencedAssembliesService
    {
        /// <summary>
        /// Keys are simple assembly names, both from the constructor and from AddAssemblies.
        /// </summary>
        private Dictionary<string, Assembly> _referencedAssemblies = new Dictionary<string, Assembly>();

        public ReferencedAssembliesService(IEnumerable<string> dependencies)
        {
            // Distinct removes only repeated strings; two different full names with the same
            // simple name both load, and the later one overwrites the earlier.
            foreach (var dependency in dependencies.Distinct())
            {
                var assembly = SafeAssemblyLoader.TryGetAssemblyName(dependency);
                if (assembly != null)
                    _referencedAssemblies[assembly.GetName().Name] = assembly;
            }
        }

        public void AddAssemblies(IEnumerable<AssemblyReference> assemblyReferences)
        {
            foreach (var assemblyReference in assemblyReferences)
            {
                var name = assemblyReference.AssemblyName?.Name;
                // A name already present is not reloaded, so constructor entries and earlier
                // references take precedence over later ones.
                if (name != null && _referencedAssemblies.ContainsKey(name))
                    continue;

                var assembly = SafeAssemblyLoader.TryLoadAssembly(assemblyReference);
                if (assembly != null)
                    _referencedAssemblies[name ?? assembly.GetName().Name] = assembly;
            }
        }

        public Assembly[] GetAllReferences()
        {
            return _referencedAssemblies.Values.ToArray();
        }
    }

    public static class SafeAssemblyLoader
    {
        public static Assembly TryLoadAssembly(this AssemblyReference reference)
        {
            try
            {
                reference.LoadAssembly();
                return reference.Assembly;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine($"{nameof(TryLoadAssembly)} exception {e}");
            }

            return null;
        }

        public static Assembly TryGetAssemblyName(string assemblyFullName)
        {
            // Blank input returns null without attempting a load.
            if (string.IsNullOrWhiteSpace(assemblyFullName))
                return null;

            try
            {
                return Assembly.Load(assemblyFullName);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine($"{nameof(TryGetAssemblyName)} exception {e}");
            }

            return null;
        }
    }
}
