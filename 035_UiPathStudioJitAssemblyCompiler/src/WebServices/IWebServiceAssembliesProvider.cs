using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.WebServices;

/// <summary>
/// The provider of a project's web-service assemblies (WebServiceGenerator).
/// </summary>
public interface IWebServiceAssembliesProvider : IJitAssemblyProvider
{
}
