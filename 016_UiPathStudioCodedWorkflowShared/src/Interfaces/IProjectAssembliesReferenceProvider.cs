/*
 * Supplies Roslyn metadata references for project assemblies, optionally including temporary
 * assemblies.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IProjectAssembliesReferenceProvider
{
    IReadOnlyCollection<PortableExecutableReference> GetProjectAssembliesReferences(bool includeTemporaryAssemblies);
}
