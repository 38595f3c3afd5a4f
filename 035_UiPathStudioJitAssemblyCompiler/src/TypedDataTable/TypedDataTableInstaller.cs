/*
 * Generates typed data table assemblies and keeps them in the shared assembly repository under the
 * TypedDataTable provider name. Project initialization generates every assembly and then stores
 * them as a batch, and the stored assemblies are listed by that provider name. A single build
 * generates one assembly and describes it in a compiler command with its column and row-extension
 * data. It then returns what the repository loads for that assembly and command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Helpers;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Models;
using UiPath.Studio.JitAssemblyCompiler.TypedDataTable.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.TypedDataTable;

internal sealed class TypedDataTableInstaller : ITypedDataTableInstaller
{
    /// <summary>
    /// One constant tags both stored-assembly lookups and compiler commands, which ties the single
    /// builds here to GetStoredAssemblies.
    /// </summary>
    private const string TypedDataTableProviderName = "TypedDataTable";
    private readonly IJitAssemblyRepository _assemblyRepository;
    private readonly ITypedDataTableGenerator _typedDataTableGenerator;

    public TypedDataTableInstaller(IJitAssemblyRepository assemblyRepository, ITypedDataTableGenerator typedDataTableGenerator)
    {
        _assemblyRepository = assemblyRepository;
        _typedDataTableGenerator = typedDataTableGenerator;
    }

    public async ValueTask InitializeAsync(string projectDirectory, IReadOnlyCollection<Assembly> referencedAssemblies)
    {
        // Generation finishes without cancellation before the batch is stored.
        var assemblies = await _typedDataTableGenerator.GenerateAssemblies(projectDirectory, referencedAssemblies, CancellationToken.None);
        await _assemblyRepository.StoreAssembliesAsync(projectDirectory, assemblies);
    }

    public IEnumerable<CustomTypesAssembly> GetStoredAssemblies() => _assemblyRepository.GetCachedAssemblies(TypedDataTableProviderName);

    public async ValueTask<CustomTypesAssembly> BuildDynamicEntityAssemblyAsync(
        string projectDirectory,
        Type kind,
        string idRef,
        string hash,
        UseTypedDataTableForActivityRequest request,
        ResourceManagerDto resourceManager)
    {
        // The generator returns both the assembly and the generated type's id. That id becomes the
        // DTO's Id, while idRef is passed through separately.
        var (customTypesAssembly, generatedTypeId) = await _typedDataTableGenerator.GenerateAssembly(
            projectDirectory,
            kind,
            idRef,
            hash,
            request,
            resourceManager);

        // The DTO hash is recomputed from idRef, kind and request.Columns; the hash argument only
        // reaches the generator. Null Columns or RowExtensionProperties give null lists rather
        // than empty ones, but request itself is dereferenced and must not be null.
        var command = new JitAssemblyCompilerCommand
        {
            ProviderName = TypedDataTableProviderName,
            EntityAssemblyKey = customTypesAssembly.Key,
            TypedDataTableDto = new TypedDataTableDto
            {
                Id = generatedTypeId,
                IdRef = idRef,
                ResourceManager = resourceManager,
                DataType = DataTypeNameHelper.GetName(kind),
                Hash = TypedDataTableUtils.GetTypedDataTableObjectHash(idRef, kind, request.Columns),
                Columns = request.Columns?.Select(column => DataColumnDto.FromDataColumn(column)).ToList(),
                RowExtensionProperties = request.RowExtensionProperties?.Select(rowExt => DataColumnDto.FromDataColumn(rowExt)).ToList(),
            }
        };
        // Returns the repository's loaded wrapper rather than the generator's assembly directly.
        var customTypesAssemblyWrapper = await _assemblyRepository.LoadGeneratedAssemblyAsync(projectDirectory, customTypesAssembly, command);
        return customTypesAssemblyWrapper;
    }
}
