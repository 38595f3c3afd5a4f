/*
 * Extends IAssemblyContainer with disposal and an Initialize step that binds the container to a
 * workflow project model.
 */
using System;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Interfaces;

public interface IPackagerAssemblyContainer : IAssemblyContainer, IDisposable
{
    void Initialize(IWorkflowProjectModel project);
}
