/*
 * Fills in fully qualified names, and on one path assembly names, for the argument types of coded
 * workflow entry points. AddSemanticInfo with entry points uses the first source that applies: an
 * injected type lookup service, then an argument provider exchanging a SerializableTypeModel keyed
 * by file path, then a lookup model built from the context's source files; with none of these
 * nothing changes. The SerializableTypeModel overload enriches such a model in place. Results are
 * written into the existing TypeInfo objects, so callers see them through what they passed in.
 */
using System.Activities;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using TypeInfo = UiPath.Studio.CodedWorkflow.Shared.Models.TypeInfo;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

internal class SemanticTypeProvider : ISemanticTypeProvider
{
    private readonly ITypeLookupService _typeLookupService;
    private readonly IStandaloneSemanticModel<StandaloneTypeLookupService> _standaloneSemanticModel;
    private readonly IProjectSemanticArgumentProvider _iPCSemanticArgumentProvider;

    public SemanticTypeProvider(IStandaloneSemanticModel<StandaloneTypeLookupService> standaloneSemanticModel = null,
        ITypeLookupService typeLookupService = null,
        IProjectSemanticArgumentProvider iPCSemanticArgumentProvider = null)
    {
        _typeLookupService = typeLookupService;
        _standaloneSemanticModel = standaloneSemanticModel;
        _iPCSemanticArgumentProvider = iPCSemanticArgumentProvider;
    }

    public async Task AddSemanticInfo(ICodedWorkflowWithEntryPoint[] arrayOfEntrypoints, SemanticModelContext modelContext = null)
    {
        // Entry points run concurrently, each touching only its own TypeInfo objects.
        // StartIfNotReady falls back to false without a context, so an unready service is skipped
        // rather than started.
        if (_typeLookupService != null)
        {
            await Parallel.ForEachAsync(arrayOfEntrypoints, async (entrypoint, ct) =>
            {
                await AddSemanticInfoInInternal(entrypoint, _typeLookupService, modelContext?.StartIfNotReady ?? false);

            });
        }
        else if (_iPCSemanticArgumentProvider != null)
        {
            var serializableTypeModel = GetSerializedData(arrayOfEntrypoints);
            serializableTypeModel = _iPCSemanticArgumentProvider.AddSemanticInfo(serializableTypeModel);
            foreach (var entrypoint in arrayOfEntrypoints)
            {
                // Entry points whose path is missing from the returned model keep their types
                // unchanged.
                if (serializableTypeModel.InnerSerializableType.TryGetValue(entrypoint.FilePath, out var enrichedData))
                    FillEntrypointsWithEnrichedData(entrypoint, enrichedData);
            }
        }
        //coded standalone
        else if (modelContext is not null && modelContext.SourceFiles.Any())
        {
            // Reached only when neither a lookup service nor an argument provider was injected and
            // the context lists source files; the model is built once and shared by every entry
            // point.
            var typeLookup = _standaloneSemanticModel.Build(modelContext.SourceFiles, modelContext.AssembliesPaths);
            await Parallel.ForEachAsync(arrayOfEntrypoints, async (entrypoint, ct) =>
            {
                await AddSemanticInfoInInternal(entrypoint, typeLookup, modelContext?.StartIfNotReady ?? false);
            });
        }
    }

    /// <summary>
    /// Each array keeps the order of the entry point's argument list, which
    /// FillEntrypointsWithEnrichedData relies on. In arguments contribute their TypeInfo property
    /// while Out and InOut items are cast directly; as yields null for items that are not the model
    /// TypeInfo, keeping positions intact. Entry points sharing a FilePath overwrite each other.
    /// </summary>
    private static SerializableTypeModel GetSerializedData(ICodedWorkflowWithEntryPoint[] entrypoints)
    {
        var innerSerializableType = new Dictionary<string, Dictionary<ArgumentDirection, TypeInfo[]>>();
        foreach (var entrypoint in entrypoints)
        {
            var innerType = new Dictionary<ArgumentDirection, TypeInfo[]>
            {
                { ArgumentDirection.In, entrypoint.InArgs.Select(x => x.TypeInfo as TypeInfo).ToArray() },
                { ArgumentDirection.Out, entrypoint.OutArgs.Select(x => x as TypeInfo).ToArray() },
                { ArgumentDirection.InOut, entrypoint.InOutArgs.Select(x => x as TypeInfo).ToArray() }
            };
            innerSerializableType[entrypoint.FilePath] = innerType;
        }

        return new SerializableTypeModel(innerSerializableType);
    }

    private static async Task AddSemanticInfoInInternal(ICodedWorkflowWithEntryPoint entrypoint,
        ITypeLookupService typeLookupService, bool startIfNotReady)
    {
        // An unready service is initialized only when it supports it and the caller asked;
        // otherwise the entry point is left untouched without error.
        if (!typeLookupService.IsReady)
        {
            if (typeLookupService is ICanBeInitialized initializable && startIfNotReady)
            {
                await initializable.InitializeAsync();
            }
            else
                return;
        }
            
        var allArgs = entrypoint.InArgs.Select(x => x.TypeInfo)
            .Concat(entrypoint.OutArgs)
            .Concat(entrypoint.InOutArgs);

        foreach (var typeInfo in allArgs)
        {
            // Only types with a non-Default location are looked up, and only the model TypeInfo
            // can be written to.
            if (typeInfo.Location != null && typeInfo.Location != ReferenceLocation.Default &&
                typeInfo is TypeInfo definedTypeInfo)
            {
                var (fullyQualifiedTypeName, assemblyName) =
                    await typeLookupService.TypeAndAssemblyLookup(entrypoint.FilePath, typeInfo);

                definedTypeInfo.FullyQualifiedName = fullyQualifiedTypeName;
                definedTypeInfo.AssemblyName = assemblyName;
            }
        }
    }


    public async Task AddSemanticInfo(SerializableTypeModel serializableType)
    {
        await Parallel.ForEachAsync(serializableType.InnerSerializableType, async (type, ct) =>
        {
            if (type.Value.TryGetValue(ArgumentDirection.In, out var inArgTypes))
                await EnrichArgs(type.Key, inArgTypes);
            
            if (type.Value.TryGetValue(ArgumentDirection.Out, out var outArgTypes))
                await EnrichArgs(type.Key, outArgTypes);
            
            if  (type.Value.TryGetValue(ArgumentDirection.InOut, out var inOutArgTypes))
                await EnrichArgs(type.Key, inOutArgTypes);
        });
    }
    
    /// <summary>
    /// Sets the fully qualified name but not the assembly name, and checks readiness per type, so
    /// an unready service leaves every type as it was.
    /// </summary>
    private async Task EnrichArgs(string filePath, TypeInfo[] types)
    {
        foreach (var typeInfo in types)
        {
            if (typeInfo.Location != null && typeInfo.Location != ReferenceLocation.Default && _typeLookupService.IsReady)
            {
                var fullyQualifiedName =
                    await _typeLookupService.TypeLookup(filePath, typeInfo);
                typeInfo.FullyQualifiedName = fullyQualifiedName;
            }
        }
    }

    private static void FillEntrypointsWithEnrichedData(ICodedWorkflowWithEntryPoint entryPoint,
    Dictionary<ArgumentDirection, TypeInfo[]> enrichedData)
    {
        // Copies names by position: count advances even past skipped items, so with three In
        // arguments where the second is not a TypeInfo, entries 0 and 2 are copied. All three
        // directions must be present and each array at least as long as its list, or the indexer
        // throws.
        var count = 0;
        foreach (var arg in entryPoint.InArgs)
        {
            if (arg.TypeInfo is TypeInfo)
                (arg.TypeInfo as TypeInfo).FullyQualifiedName =
                    enrichedData[ArgumentDirection.In][count].FullyQualifiedName;
            count++;
        }
        count = 0;
        foreach (var arg in entryPoint.OutArgs)
        {
            if (arg is TypeInfo)
                (arg as TypeInfo).FullyQualifiedName = enrichedData[ArgumentDirection.Out][count].FullyQualifiedName;
            count++;
        }
        count = 0;
        foreach (var arg in entryPoint.InOutArgs)
        {
            if (arg is TypeInfo)
                (arg as TypeInfo).FullyQualifiedName =
                    enrichedData[ArgumentDirection.InOut][count].FullyQualifiedName;
            count++;
        }
    }
}
