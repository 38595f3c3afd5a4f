using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.CodeAnalysis
{
    public static class MetadataHelper
    {
        private static readonly ConcurrentDictionary<string, MetadataReference> References = new();

        /// <summary>
        /// The loaded assembly of that full or simple name, else the one the runtime loads under it;
        /// null when none can be had.
        /// </summary>
        public static Assembly GetAssemblyByName(string assemblyName)
        {
            if (string.IsNullOrWhiteSpace(assemblyName))
            {
                return null;
            }

            var loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            var assembly = loaded.FirstOrDefault(a => a.FullName == assemblyName)
                ?? loaded.FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
            if (assembly != null)
            {
                return assembly;
            }

            try
            {
                return Assembly.Load(assemblyName);
            }
            catch (Exception e)
            {
                e.Trace();
                return null;
            }
        }

        /// <summary>
        /// References to the files of the named assemblies; names that load no assembly from a file
        /// are skipped.
        /// </summary>
        public static IEnumerable<MetadataReference> GetMetadataReferences(IEnumerable<string> assemblyNames)
        {
            return assemblyNames
                .Select(GetAssemblyByName)
                .Where(a => a != null && !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .Select(a => a.Location)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(location => References.GetOrAdd(location, l => MetadataReference.CreateFromFile(l)))
                .ToList();
        }
    }
}
