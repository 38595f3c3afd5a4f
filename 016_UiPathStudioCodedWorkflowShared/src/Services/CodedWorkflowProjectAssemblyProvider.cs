/*
 * Supplies a coded-workflow project's assemblies from either a fixed list or an assembly
 * container.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class CodedWorkflowProjectAssemblyProvider : ICodedWorkflowProjectAssemblyProvider, IProjectAssemblyProvider
{
    private readonly IReadOnlyCollection<Assembly> _assemblies;
    public CodedWorkflowProjectAssemblyProvider(IAssemblyContainer container)
    {
        AssemblyContainer = container;
    }

    public CodedWorkflowProjectAssemblyProvider(IReadOnlyCollection<Assembly> assemblies)
    {
        _assemblies = assemblies;
    }
    /// <summary>
    /// The fixed list takes priority. Otherwise the container's entries are copied into a new
    /// read-only list on every read, and with neither set the result is null.
    /// </summary>
    public IReadOnlyCollection<Assembly> Assemblies => _assemblies ?? AssemblyContainer?.Assemblies.Select(a => a.Assembly).ToList().AsReadOnly();
    public IAssemblyContainer AssemblyContainer { get; set; }
    /// <summary>
    /// Ignores the directory and always returns an empty list.
    /// </summary>
    public IReadOnlyCollection<string> GetAssembliesPaths(string projectDirectory) => Enumerable.Empty<string>().ToList().AsReadOnly();
}
