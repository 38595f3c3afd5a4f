/*
 * Extends the project assembly provider with access to its assembly container.
 */
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowProjectAssemblyProvider : IProjectAssemblyProvider
{
    IAssemblyContainer AssemblyContainer { get; }
}
