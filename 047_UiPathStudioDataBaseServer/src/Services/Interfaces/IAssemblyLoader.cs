using System;
using System.Reflection;

namespace UiPath.Studio.DataBaseServer.Services.Interfaces;

/// <summary>Loads the assemblies a project's workflows use, so their activity types resolve.</summary>
public interface IAssemblyLoader
{
    void LoadAssemblies(string[] assemblies);
}

/// <summary>
/// An assembly loader that, while it lives, also finds the project's referenced assemblies when
/// the runtime asks for one it does not have.
/// </summary>
public interface ILocalAssembliesResolver : IAssemblyLoader, IDisposable
{
}

/// <summary>Where the project keeps each assembly it references.</summary>
public interface IReferencedAssembliesProvider
{
    /// <summary>The path of the assembly of that name, or null where the project has none.</summary>
    string GetAssemblyPath(AssemblyName assemblyName);
}
