/*
 * Loads assemblies by path and, from construction until Dispose, answers the AppDomain's
 * AssemblyResolve event by asking the provider where the requested assembly is. Both routes go
 * through TryLoad. TryLoad returns null for a file that does not exist or fails to load, and
 * traces the failure; from the event, null lets resolution fail as it would without this handler.
 */
using System;
using System.IO.Abstractions;
using System.Reflection;
using UiPath.Shared;
using UiPath.Studio.DataBaseServer.Services.Interfaces;

namespace UiPath.Studio.DataBaseServer.Services;

public sealed class LocalAssembliesResolver : ILocalAssembliesResolver
{
    private readonly IReferencedAssembliesProvider _referencedAssembliesProvider;
    private readonly IFileSystem _fileSystem;

    public LocalAssembliesResolver(IReferencedAssembliesProvider referencedAssembliesProvider, IFileSystem fileSystem)
    {
        _referencedAssembliesProvider = referencedAssembliesProvider;
        _fileSystem = fileSystem;
        // Subscribing here makes the handler live as soon as the object exists; only Dispose
        // removes it, and until then the domain's event keeps this object reachable.
        AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
    }

    public void LoadAssemblies(string[] assemblies)
    {
        foreach (var path in assemblies ?? [])
        {
            TryLoad(path);
        }
    }

    private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
        var path = _referencedAssembliesProvider?.GetAssemblyPath(new AssemblyName(args.Name));
        return path == null ? null : TryLoad(path);
    }

    private Assembly TryLoad(string path)
    {
        if (!_fileSystem.File.Exists(path))
        {
            return null;
        }

        try
        {
            return Assembly.LoadFrom(path);
        }
        catch (Exception e)
        {
            e.Trace(nameof(LocalAssembliesResolver));
            return null;
        }
    }

    public void Dispose()
    {
        AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
    }
}
