/*
 * Names of the standard workflow flowchart and flow-step types and their process diagram
 * counterparts, as full and simple names, plus the assembly name used to qualify type lookups.
 */
namespace System.Activities.Presentation.Common.Constants;

public static class KnownFlowchartTypeNames
{
    public const string StandardFlowchartFullName = "System.Activities.Statements.Flowchart";
    public const string StandardFlowchartSimpleName = "Flowchart";

    public const string StandardFlowStepFullName = "System.Activities.Statements.FlowStep";
    public const string StandardFlowStepSimpleName = "FlowStep";

    public const string ProcessDiagramFullName = "UiPath.Process.Activities.ProcessDiagram";
    public const string ProcessDiagramSimpleName = "ProcessDiagram";

    public const string ProcessDiagramActionNodeBaseFullName = "UiPath.Process.Activities.ActionNodeBase";

    public const string ProcessDiagramAssemblyName = "UiPath.Process.Activities";

    /// <summary>
    /// KnownActivityTypeNameUtils.IsKnownFlowchartFullName and IsKnownFlowchartSimpleName check
    /// these lists. A name matches only if it equals one of the two entries exactly, case included.
    /// </summary>
    public static readonly string[] KnownFlowchartFullNames = [StandardFlowchartFullName, ProcessDiagramFullName];
    public static readonly string[] KnownFlowchartSimpleNames = [StandardFlowchartSimpleName, ProcessDiagramSimpleName];
}
