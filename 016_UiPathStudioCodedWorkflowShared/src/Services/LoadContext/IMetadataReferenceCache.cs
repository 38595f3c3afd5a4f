/*
 * Caches Roslyn metadata references by assembly path, and can remove one entry or clear them all.
 */
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.CodedWorkflow.Shared.Services.LoadContext;

public interface IMetadataReferenceCache
{
    PortableExecutableReference GetMetadata(string assemblyPath);

    void Remove(string assemblyPath);
    void Clear();
}
