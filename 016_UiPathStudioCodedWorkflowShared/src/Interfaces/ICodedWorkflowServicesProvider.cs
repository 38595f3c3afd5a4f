/*
 * Derives, from a project assembly provider, the namespace imports and the named service types
 * that coded workflows can use. It also yields the types of libraries that carry services names.
 */
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces
{
    public interface ICodedWorkflowServicesProvider
    {
        IEnumerable<string> GetServicesImports(ICodedWorkflowProjectAssemblyProvider assemblyContainer);
        IDictionary<string, System.Type> GetServicesTypes(ICodedWorkflowProjectAssemblyProvider assemblyContainer);

        (IEnumerable<string> imports, IDictionary<string, System.Type> servicesTypes) GetServicesTypesAndImports(
            ICodedWorkflowProjectAssemblyProvider assemblyContainer);

        IEnumerable<System.Type> GetLibrariesWithServicesNames(ICodedWorkflowProjectAssemblyProvider assemblyContainer);
    }
}
