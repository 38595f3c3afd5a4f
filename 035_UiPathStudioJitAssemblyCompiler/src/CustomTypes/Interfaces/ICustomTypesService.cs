/*
 * Front end for custom entity types. GenerateCustomTypeAsync hands each compiled Type to an
 * awaited callback. UseCustomTypeAsync is overloaded for property and activity argument types.
 * UpdateCustomTypeAsync reuses the generate arguments.
 */
using System;
using System.Activities.DesignViewModels;
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes.Interfaces;

public interface ICustomTypesService
{
    /// <summary>
    /// Streams the compiled custom type for the specified generation context.
    /// </summary>
    /// <param name="args">Generation Context (Package compilation / ResourceManager / etc.)</param>
    /// <param name="asyncCallback">A callback which is triggered whenever a type is compiled (for each source file)</param>
    ValueTask GenerateCustomTypeAsync(CustomTypeGenerateArgs args, Func<Type, ValueTask> asyncCallback);

    ValueTask UseCustomTypeAsync(UseCustomTypePropertyArgs args);
    
    ValueTask UseCustomTypeAsync(UseCustomTypeActivityArgs args);
    
    ValueTask UpdateCustomTypeAsync(CustomTypeGenerateArgs args);

    /// <summary>
    /// Follows the Try pattern: a false return means no match, and the out value should then not be
    /// relied on. The same holds for TryGetExistingBundle.
    /// </summary>
    bool TryGetExistingCustomType(TryGetCustomTypeArgs args, out Type type);

    bool TryGetExistingBundle(TryGetBundleArgs args, out EntitiesBundle bundle);
}
