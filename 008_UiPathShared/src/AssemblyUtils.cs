using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UiPath.Shared
{
    public static class AssemblyUtils
    {
        /// <summary>
        /// The product version of the running program, from its informational version.
        /// </summary>
        public static string DeploymentVersion { get; } = GetProductVersion(Assembly.GetEntryAssembly() ?? typeof(AssemblyUtils).Assembly);

        /// <summary>
        /// The file version of the running program.
        /// </summary>
        public static string InstallationVersion { get; } = (Assembly.GetEntryAssembly() ?? typeof(AssemblyUtils).Assembly).GetName().Version?.ToString();

        /// <summary>
        /// The assembly name read from the file's metadata, or null for a file that is not a .NET
        /// assembly or cannot be read.
        /// </summary>
        public static AssemblyName GetAssemblyName(string assemblyPath)
        {
            try
            {
                return AssemblyName.GetAssemblyName(assemblyPath);
            }
            catch (Exception e) when (e is IOException or BadImageFormatException or ArgumentException or UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// The text of a resource embedded in the assembly, found by the end of its manifest name (the
        /// file name), for example "Template.txt" for "My.Namespace.Template.txt".
        /// </summary>
        public static string GetEmbeddedResourceAsString(this Assembly assembly, string resourceName)
        {
            var fullName = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n == resourceName || n.EndsWith("." + resourceName, StringComparison.Ordinal))
                ?? throw new FileNotFoundException($"Resource {resourceName} is not embedded in {assembly.GetName().Name}.");
            using var stream = assembly.GetManifestResourceStream(fullName);
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// The paths of the runtime's own assemblies.
        /// </summary>
        public static string[] GetTrustedPlatformAssemblies()
        {
            return ((AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") as string) ?? string.Empty)
                .Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Of the loaded assemblies with this simple name, the one with the highest version; null when
        /// none is loaded.
        /// </summary>
        public static Assembly LatestOrDefault(string assemblyName)
        {
            var simpleName = new AssemblyName(assemblyName).Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => string.Equals(a.GetName().Name, simpleName, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(a => a.GetName().Version)
                .FirstOrDefault();
        }

        /// <summary>
        /// When the assembly's file was last written (its build date); the minimal date for an
        /// assembly loaded from memory.
        /// </summary>
        public static DateTime GetLastWriteTime(this Assembly assembly)
        {
            return string.IsNullOrEmpty(assembly.Location) ? DateTime.MinValue : File.GetLastWriteTime(assembly.Location);
        }

        /// <summary>
        /// The informational version as built, for example "23.10.1-beta.2+a1b2c3"; the assembly
        /// version where there is none.
        /// </summary>
        public static string GetInformationalVersion(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? assembly.GetName().Version?.ToString();
        }

        /// <summary>
        /// The informational version without its build metadata, for example "23.10.1-beta.2".
        /// </summary>
        public static string GetVersionWithPreReleaseTag(this Assembly assembly) => GetProductVersion(assembly);

        private static string GetProductVersion(Assembly assembly)
        {
            return assembly.GetInformationalVersion()?.Split('+')[0];
        }
    }
}
