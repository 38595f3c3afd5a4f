/*
 * Records an entity assembly key together with the exception tied to it.
 */
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.CustomTypes;

internal record UnresolvedCustomTypesAssembly(EntityAssemblyKey key, Exception exception);
