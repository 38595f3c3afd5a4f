/*
 * Pairs the custom-type assemblies that resolved with the keys that failed.
 */
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes
{
    internal record GenerateAssembliesResult(IEnumerable<CustomTypesAssembly> resolvedAssemblies, IEnumerable<UnresolvedCustomTypesAssembly> unresolvedArgs);
}
