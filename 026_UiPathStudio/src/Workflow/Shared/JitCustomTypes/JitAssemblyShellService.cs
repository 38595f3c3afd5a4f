/*
 * Gives a project's custom type assembly paths by passing its directory to the schema reader,
 * which performs the whole lookup.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.JitCustomTypes
{
    public class JitAssemblyShellService : IJitAssemblyShellService
    {
        private readonly IJitAssemblySchemaReader _jitAssemblySchemaReader;
        public JitAssemblyShellService(IJitAssemblySchemaReader jitAssemblySchemaReader) =>
            _jitAssemblySchemaReader = jitAssemblySchemaReader;

        public IEnumerable<string> GetAssemblies(IProject project) =>
            _jitAssemblySchemaReader.GetAssemblyPathsFromSchema(project.Directory);
    }
}
