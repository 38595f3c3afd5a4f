/*
 * Rewrites assembly references in a project, mapping several old assembly names onto one new name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

public interface IJitXamlRefactorService
{
    ValueTask ReplaceAssemblyReferencesAsync(string projectDirectory, IReadOnlyList<string> oldAssemblyNames,
        string newAssemblyName);
}
