/*
 * Detects and reads two assembly-level registration attributes on a loaded assembly. The Has
 * checks scan the attribute metadata and compare attribute types by assembly-qualified name, so a
 * version mismatch or an attribute type that cannot be loaded counts as absent. The Get methods
 * read the typed attribute and return the type it stores, or null when the assembly carries none.
 */
using System.Reflection;
using UiPath.CodedWorkflows;
using UiPath.CodedWorkflows.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Extensions;

public static class AssemblyExtensions
{
    public static bool HasWorkflowRunnerService(this Assembly assembly)
    {
        // Both conditions must hold, and the feature check runs first, so with LibraryAsServiceV2
        // off no attribute is inspected.
        return CodedWorkflowsInformation.HasFeature("LibraryAsServiceV2") &&
               assembly.CustomAttributes.Any(cad => SafeMatchesAttributeType(cad, typeof(WorkflowRunnerServiceAttribute).AssemblyQualifiedName!));
    }

    public static bool HasCodedWorkflowsApi(this Assembly assembly)
    {
        return assembly.CustomAttributes.Any(cad => SafeMatchesAttributeType(cad, typeof(CodedWorkflowsServiceRegistryAttribute).AssemblyQualifiedName!));
    }

    // Workaround for assemblies with missing/unloadable custom attributes.
    // Matches the qualified name, degrades to "not matched" only on TypeLoadException, and lets any other exception propagate.
    private static bool SafeMatchesAttributeType(CustomAttributeData cad, string expectedAssemblyQualifiedName)
    {
        try
        {
            return cad.AttributeType.AssemblyQualifiedName == expectedAssemblyQualifiedName;
        }
        catch (TypeLoadException)
        {
            return false;
        }
    }

    public static Type? GetCodedWorkflowsApiType(this Assembly assembly)
    {
        return assembly.GetCustomAttribute<CodedWorkflowsServiceRegistryAttribute>()?.ServiceType;
    }

    public static Type? GetWorkflowRunnerServiceType(this Assembly assembly)
    {
        return assembly.GetCustomAttribute<WorkflowRunnerServiceAttribute>()?.WorkflowRunnerServiceType;
    }
}
