/*
 * Holds the fixed XML names the generator searches for or writes, the parts it joins into embedded
 * template names, and a check for known flowchart root names.
 */
using System.Linq;

namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

public static class Constants
{
    /// <summary>
    /// GetTemplateName joins a first part, an optional second part, "_template_" and the language,
    /// e.g. parent_seq with big_parallel gives parent_seq_big_parallel_template_csharp.xml, and
    /// branch_seq alone gives branch_seq_template_visualbasic.xml.
    /// </summary>
    public const string FirstTemplatePart_BranchSequence = "branch_seq";
    public const string FirstTemplatePart_ParentSequence = "parent_seq";

    public const string SecondTemplatePart_BigParallel = "big_parallel";
    public const string SecondTemplatePart_SingleWorkflow = "single_workflow";

    public const string TextExpression_NamespacesForImplementation = "TextExpression.NamespacesForImplementation";
    public const string TextExpression_ReferencesForImplementation = "TextExpression.ReferencesForImplementation";

    public const string InvokeWorkflowFile = "InvokeWorkflowFile";
    public const string WorkflowFileName = "WorkflowFileName";
    public const string TriggerScope = "TriggerScope";
    public const string CommentOut = "CommentOut";
    public const string StartTriggers = "StartTriggers";
    public const string Triggers= "Triggers";
    public const string TriggerId = "TriggerId";
    public const string ThisNamespacePrefix = "this";
    public const string TriggerEventArgs = "TriggerEventArgs";
    public const string ExpressionActivityEditorPropertyName = "ExpressionActivityEditor.ExpressionActivityEditor";

    /// <summary>
    /// Property element name "TriggerScope.Action", searched under the ui namespace.
    /// </summary>
    public const string TriggerScopeAction = TriggerScope + ".Action";
    public const string CSharp = "C#";
    public const string SequentialSchedulingMode = "Sequential";
    public const string SchedulingMode = nameof(SchedulingMode);

    /// <summary>
    /// The array can name constants declared below it because const values are fixed at compile
    /// time.
    /// </summary>
    public static readonly string[] KnownFlowchartSimpleNames =
    [
        StandardFlowchartSimpleName,
        ProcessDiagramSimpleName
    ];

    public const string StandardFlowchartSimpleName = "Flowchart";
    public const string ProcessDiagramSimpleName = "ProcessDiagram";

    /// <summary>
    /// Exact, case-sensitive match; null returns false.
    /// </summary>
    public static bool IsKnownFlowchartSimpleName(string name) => KnownFlowchartSimpleNames.Contains(name);
}
