using System;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using UiPath.Shared;

namespace UiPath.Workflow.StandaloneAnalyzer.Local;

/// <summary>
/// A collectible load context for the assemblies of the analyzed project, released on dispose.
/// </summary>
internal sealed class LocalAnalyzerContext : ILocalAnalyzerContext
{
    public AssemblyLoadContext Context { get; } = new("StandaloneAnalyzer", isCollectible: true);

    public void AddAssemblies(string[] assemblies)
    {
        foreach (var assembly in assemblies ?? [])
        {
            try
            {
                var name = Path.GetFileNameWithoutExtension(assembly);
                if (File.Exists(assembly) && Context.Assemblies.All(a => a.GetName().Name != name))
                {
                    Context.LoadFromAssemblyPath(Path.GetFullPath(assembly));
                }
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(AddAssemblies));
            }
        }
    }

    /// <summary>
    /// The rules library is part of this program, so there are no registration assemblies to find.
    /// </summary>
    public void LoadRegistrationAssemblyCandidates()
    {
    }

    public void LoadProjectLocalAssemblies(string projectDir)
    {
        if (Directory.Exists(projectDir))
        {
            AddAssemblies(Directory.GetFiles(projectDir, "*.dll", SearchOption.TopDirectoryOnly));
        }
    }

    public void Dispose()
    {
        Context.Unload();
    }
}
