using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.Entities;

/// <summary>
/// The provider of a project's entity assemblies (EntitiesGenerator).
/// </summary>
public interface IEntitiesGenerator : IJitAssemblyProvider
{
}
