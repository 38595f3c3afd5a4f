/*
 * Reads assembly paths and light entity keys from a project's schema; both reads can optionally be
 * narrowed to one provider name.
 */
using System.Collections.Generic;
using UiPath.StudioCommon.CustomEntities;

namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public interface IJitAssemblySchemaReader
{
    IEnumerable<string> GetAssemblyPathsFromSchema(string projectDirectory, string providerName = null);
    IReadOnlyCollection<EntityAssemblyKeyLight> GetAssemblyEntitiesFromSchema(string projectDirectory, string providerName = null);
}
