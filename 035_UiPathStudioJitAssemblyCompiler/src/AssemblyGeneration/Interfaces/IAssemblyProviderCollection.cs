/*
 * Enumerable set of IJitAssemblyProvider instances, grown through AddProvider and counted against
 * a given workflow project.
 */
using System.Collections.Generic;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;

public interface IAssemblyProviderCollection : IEnumerable<IJitAssemblyProvider>
{
    int Count(UiPath.Project.IWorkflowProject project);

    void AddProvider(IJitAssemblyProvider provider);
}
