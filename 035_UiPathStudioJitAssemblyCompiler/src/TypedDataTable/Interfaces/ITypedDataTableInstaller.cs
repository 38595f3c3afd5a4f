/*
 * Declares the typed data table installer contract. It covers bulk initialization for a project,
 * listing the stored assemblies, and building one assembly from a single table description and
 * request.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Interfaces;

public interface ITypedDataTableInstaller
{
    IEnumerable<CustomTypesAssembly> GetStoredAssemblies();

    ValueTask InitializeAsync(string projectDirectory, IReadOnlyCollection<Assembly> referencedAssemblies);

    /// <summary>
    /// Builds one assembly for a single data-table type and column request.
    /// </summary>
    ValueTask<CustomTypesAssembly> BuildDynamicEntityAssemblyAsync(
        string projectDirectory,
        Type kind,
        string idRef,
        string hash,
        UseTypedDataTableForActivityRequest request,
        ResourceManagerDto resourceManager);
}
