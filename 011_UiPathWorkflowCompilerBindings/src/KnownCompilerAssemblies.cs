/*
 * Answers whether an assembly path names one of the runtime's trusted platform assemblies,
 * comparing file names only and ignoring case.
 */
using System;
using System.IO;
using System.Linq;

namespace UiPath.WorkflowCompiler.Bindings;

/// <summary>The assemblies the runtime itself brings (its trusted platform assemblies), by file name.</summary>
public static class KnownCompilerAssemblies
{
    /// <summary>
    /// Built once, on first use. If TRUSTED_PLATFORM_ASSEMBLIES is absent, the set is empty and
    /// every lookup returns false.
    /// </summary>
    private static readonly Lazy<HashSet<string>> PlatformAssemblies = new(() =>
        ((AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") as string) ?? string.Empty)
            .Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries)
            .Select(Path.GetFileName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase));

    public static bool IsPlatformAssembly(string assemblyPath) =>
        PlatformAssemblies.Value.Contains(Path.GetFileName(assemblyPath));
}
