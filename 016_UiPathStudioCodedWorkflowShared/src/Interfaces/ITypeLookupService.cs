/*
 * Resolves a type, as seen from a given file, to its name, or to its name and assembly. IsReady
 * reports readiness.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ITypeLookupService
{
    Task<string> TypeLookup(string filePath, ITypeInfo typeInfo);

    Task<(string typeName, string assemblyName)> TypeAndAssemblyLookup(string filePath, ITypeInfo typeInfo);

    bool IsReady { get; }
}
