/*
 * Holds what a referenced-assembly provider for one project needs: the project model, a file
 * system abstraction, the platform package info service, and a lazily built map from assembly
 * names to file paths. A static helper reads an assembly name from a file without letting failures
 * escape.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Reflection;
using UiPath.Shared;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Platform.PackageInfo.Services;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

public partial class LocalAssembliesProvider : IReferencedAssembliesProvider
{

    /// <summary>
    /// Creates a provider bound to the given project model; whoever implements the delegate
    /// supplies the other dependencies.
    /// </summary>
    public delegate LocalAssembliesProvider Factory(IWorkflowProjectModel project);

    private readonly IWorkflowProjectModel _project;
    private readonly IFileSystem _fileSystem;
    private readonly IPlaformPackageInfoService _platformPackageInfoService;

    /// <summary>
    /// GetCachedAssemblyNames runs on the first read of Value, so the map is computed at most once
    /// and not in the constructor.
    /// </summary>
    private Lazy<Dictionary<AssemblyName, string>> _lazyAssemblyNameToPath;

    private readonly IEqualityComparer<AssemblyName> _comparer = new AssemblyNamesComparer();

    public LocalAssembliesProvider(
        IWorkflowProjectModel project,
        IFileSystem fileSystem,
        IPlaformPackageInfoService platformPackageInfoService)
    {
        _project = project;
        _fileSystem = fileSystem;
        _platformPackageInfoService = platformPackageInfoService;
        _lazyAssemblyNameToPath = new Lazy<Dictionary<AssemblyName, string>>(GetCachedAssemblyNames);
    }

    /// <summary>
    /// Returns null instead of throwing when the file is missing or is not a readable assembly; the
    /// exception is traced first.
    /// </summary>
    internal static AssemblyName TryGetAssemblyName(string path)
    {
        try
        {
            return AssemblyName.GetAssemblyName(path);
        }
        catch (Exception e)
        {
            ExceptionMethods.Trace(e, null);
            return null;
        }
    }
}
