using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.JitAssemblyManager.Models;

/// <summary>A generated type's new assembly and the one it replaces, if any.</summary>
public sealed record GenerateTypeResult(CustomTypesAssembly NewAssembly, CustomTypesAssembly StaleAssembly = null);
