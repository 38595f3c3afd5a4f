/*
 * Rewrites references to any of several old assembly names so they point at one new name, across
 * every .xaml file at any depth under a project folder. Each file is read, all replacements are
 * applied in memory, and it is written back only when its text changed. A failure on one file is
 * logged as a warning and the remaining files are still processed.
 */
using System.IO.Abstractions;
using System.Text.RegularExpressions;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices;

public sealed class JitXamlRefactorService : IJitXamlRefactorService
{
    private readonly IFileSystem _fileSystem;

    public JitXamlRefactorService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public async ValueTask ReplaceAssemblyReferencesAsync(string projectDirectory, IReadOnlyList<string> oldAssemblyNames, string newAssemblyName)
    {
        if (oldAssemblyNames == null || oldAssemblyNames.Count == 0 || string.IsNullOrEmpty(newAssemblyName))
            return;

        // Empty names and the new name itself are dropped; if none remain, no file is touched.
        List<string> namesToReplace = oldAssemblyNames.Where(name => !string.IsNullOrEmpty(name) && name != newAssemblyName).ToList();
        if (namesToReplace.Count == 0)
            return;

        await Task.Run(() =>
        {
            foreach (string xamlFile in _fileSystem.Directory.GetFiles(projectDirectory, "*.xaml", SearchOption.AllDirectories))
            {
                try
                {
                    string content = _fileSystem.File.ReadAllText(xamlFile);
                    string updated = content;
                    foreach (string oldName in namesToReplace)
                    {
                        // The lookahead rejects a match followed by a word character, dot or
                        // hyphen: with old name "Orders", "assembly=Orders\"" is replaced but
                        // "assembly=Orders.Types" is left alone. The lambda inserts the new name
                        // literally, so a "$" in it is not treated as a substitution. The second
                        // Replace handles exact AssemblyReference elements; both replacements are
                        // case-sensitive.
                        updated = Regex.Replace(updated, $@"assembly={Regex.Escape(oldName)}(?![\w.\-])", _ => $"assembly={newAssemblyName}")
                                         .Replace($"<AssemblyReference>{oldName}</AssemblyReference>", $"<AssemblyReference>{newAssemblyName}</AssemblyReference>");
                    }

                    if (updated != content)
                        _fileSystem.File.WriteAllText(xamlFile, updated);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceWarning($"Failed to update XAML assembly references in {xamlFile}: {ex.Message}");
                }
            }
        }).ConfigureAwait(false);
    }
}
