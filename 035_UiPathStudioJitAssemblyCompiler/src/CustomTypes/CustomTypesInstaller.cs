/*
 * Generates custom entity assemblies for a project, records them in a shared assembly repository,
 * and reads them back by key. Project setup generates every assembly first and then stores the
 * batch. The nested-type path generates, stores and hands on one assembly at a time, using
 * arguments derived from the schema. A single dynamic build generates an assembly, pairs it with a
 * compiler command that describes the entity bundle, and returns what the repository loads for
 * that pair.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.CustomTypes.Interfaces;
using UiPath.StudioCommon.CustomEntities;
using UiPath.Studio.JitAssemblyCompiler.JitAssemblyStoreServices.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

internal sealed class CustomTypesInstaller : ICustomTypesInstaller
{
    private const string CustomEntitiesProviderName = "CustomEntities";
    private readonly IJitAssemblyRepository _assemblyRepository;
    private readonly ICustomTypesGenerator _customTypesGenerator;
    private readonly IJitAssemblyStoreService _assemblyStoreService;

    public CustomTypesInstaller(
        IJitAssemblyRepository assemblyRepository,
        IJitAssemblyStoreService jitAssemblyStoreService,
        ICustomTypesGenerator customTypesGenerator)
    {
        _assemblyRepository = assemblyRepository;
        _customTypesGenerator = customTypesGenerator;
        _assemblyStoreService = jitAssemblyStoreService;
    }

    /// <summary>
    /// Only consults the repository; this method generates nothing when the key is missing.
    /// </summary>
    public bool GetJitAssembly(EntityAssemblyKey entityAssemblyKey, out CustomTypesAssembly customAssemblyWrapper)
        => _assemblyRepository.GetJitAssembly(entityAssemblyKey, out customAssemblyWrapper);

    public async ValueTask InitializeAsync(string projectDirectory, IReadOnlyCollection<Assembly> referencedAssemblies)
    {
        // Generation runs to completion without cancellation before anything is stored, so a
        // failure here stores nothing from this call.
        var assemblies = await _customTypesGenerator.GenerateAssemblies(projectDirectory, referencedAssemblies, CancellationToken.None);
        await _assemblyRepository.StoreAssembliesAsync(projectDirectory, assemblies);
    }

    public async ValueTask InitializeNestedTypesAsync(
        string projectDirectory,
        Func<IReadOnlyCollection<Assembly>> getReferencedAssemblies,
        Func<CustomTypesAssembly, Task> processAssembly)
    {
        // The schema lookup uses the generator's provider-name constant rather than this class's
        // own, and makes its own call to getReferencedAssemblies.
        var argsCollection = _assemblyStoreService.GetAssembliesGenerateArgsFromSchema(projectDirectory, CustomTypesGenerator.CustomEntitiesProviderName, getReferencedAssemblies());
        foreach (var args in argsCollection)
        {
            // The delegate is called again for each entry, so each generation sees what it returns
            // after earlier entries were stored and processed.
            args.ReferencedAssemblies = getReferencedAssemblies();
            // Each entry is generated, stored and processed strictly in turn. An exception stops
            // the loop, leaving earlier entries done and later ones untouched.
            var customTypeAssemblyWrapper = await CustomTypesGenerator.GenerateAssemblyAsync(args);
            await _assemblyRepository.StoreSingleAssemblyAsync(projectDirectory, customTypeAssemblyWrapper);
            await processAssembly(customTypeAssemblyWrapper);
        }
    }

    public ValueTask<CustomTypesAssembly> BuildDynamicEntityAssembly(CustomTypeGenerateArgs args, string projectDirectory)
        => BuildDynamicEntityAssemblyInternal(args, projectDirectory);

    private async ValueTask<CustomTypesAssembly> BuildDynamicEntityAssemblyInternal(CustomTypeGenerateArgs args, string projectDirectory)
    {
        // This check runs before any generation, so a null or empty directory fails without
        // building anything.
        if (string.IsNullOrEmpty(projectDirectory))
        {
            throw new InvalidOperationException("Canont determine project directory");
        }

        var customTypeAssemblyWrapper = await CustomTypesGenerator.GenerateAssemblyAsync(args);

        var command = await GetCompilerCommandAsync(args);
        // The result is whatever the repository loads for the generated assembly and its command,
        // not the generated wrapper itself.
        return await _assemblyRepository.LoadGeneratedAssemblyAsync(projectDirectory, customTypeAssemblyWrapper, command);
    }

    private static async ValueTask<JitAssemblyCompilerCommand> GetCompilerCommandAsync(CustomTypeGenerateArgs args)
    {
        // The bundle comes from awaiting the factory on args on every call, while the hash and
        // bundle name are copied from args.BundleOptions.
        var serviceBundle = await args.CreateEntitiesBundleTask();
        var bundleDto = new BundleOptionsDto
        {
            Hash = args.BundleOptions.Hash,
            BundleName = args.BundleOptions.BundleName,
            EntitiesBundle = serviceBundle,
        };
        var command = new JitAssemblyCompilerCommand
        {
            BundleOptions = bundleDto,
            EntityAssemblyKey = args.EntitiesKey,
            ProviderName = CustomEntitiesProviderName
        };
        return command;
    }
}
