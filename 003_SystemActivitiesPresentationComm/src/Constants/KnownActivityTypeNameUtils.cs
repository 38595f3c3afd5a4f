using System.Linq;

namespace System.Activities.Presentation.Common.Constants;

public static class KnownActivityTypeNameUtils
{
    public static bool IsKnownFlowchartFullName(string name) => KnownFlowchartTypeNames.KnownFlowchartFullNames.Contains(name);

    public static bool IsKnownFlowchartSimpleName(string name) => KnownFlowchartTypeNames.KnownFlowchartSimpleNames.Contains(name);

    public static bool IsKnownFlowStepFullName(string typeName)
    {
        if (string.IsNullOrEmpty(typeName))
        {
            return false;
        }

        const string standardName = "System.Activities.Statements.FlowStep";
        if (standardName == typeName)
        {
            return true;
        }

        var actionNodeType = GetTypeFromProcessDiagramAssembly(typeName);
        if (actionNodeType is null)
        {
            return false;
        }

        var actionNodeBaseType = GetTypeFromProcessDiagramAssembly("UiPath.Process.Activities.ActionNodeBase");
        if (actionNodeBaseType is null)
        {
            return false;
        }

        return actionNodeBaseType.IsAssignableFrom(actionNodeType);
    }

    public static bool IsKnownFlowStepSimpleName(string typeName)
    {
        const string standardName = "FlowStep";
        if (standardName == typeName)
        {
            return true;
        }

        const string processDiagramPrefix = "UiPath.Process.Activities.";
        var processDiagramName = processDiagramPrefix + typeName;
        return IsKnownFlowStepFullName(processDiagramName);
    }

    /// <summary>
    /// Retrieves the <see cref="Type"/> object for the specified type name, falling back to the process diagram
    /// assembly.
    /// </summary>
    /// <param name="typeName">The name of the type to retrieve. This can be a fully qualified name and may include an optional assembly
    /// qualifier.</param>
    /// <returns>The <see cref="Type"/> object representing the specified type, or <see langword="null"/> if the type cannot be
    /// found in the process diagram assembly.</returns>
    private static Type? GetTypeFromProcessDiagramAssembly(string typeName)
        => Type.GetType(typeName)
        ?? Type.GetType($"{typeName}, {KnownFlowchartTypeNames.ProcessDiagramAssemblyName}");
}
