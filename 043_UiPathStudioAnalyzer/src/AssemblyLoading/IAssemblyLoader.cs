using System.Activities.Expressions;
using System.Collections.Generic;
using System.Reflection;

namespace UiPath.Studio.Analyzer.AssemblyLoading;

/// <summary>
/// Loads the assemblies a project's workflows and rules come from, and lists them.
/// </summary>
public interface IAssemblyLoader
{
    void EnableBinResolver();
    IList<AssemblyReference> GetRuleAssemblies();
    IList<AssemblyReference> GetWorkflowAssemblies();
    void LoadAssemblies(string[] assemblies);
    void LoadAssemblies(IEnumerable<AssemblyName> assemblies);
    void RegisterDefaultMetadata(string profileKey);
}
