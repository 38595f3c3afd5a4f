/*
 * Holds the activity nodes of the inspection model: a general activity, plus If/Else, Try/Catch
 * and Switch shapes that point at particular children. Children builds the tree.
 * GetChildVariableContainers walks that tree depth-first. GetExpressions gives the activity's own
 * expression-bearing members. GetChildExpressionContainers stops at the direct children. Every
 * collection starts empty, so walking a model whose collections were never set yields nothing and
 * raises no error.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Analyzer.Inspection;

public class ActivityModel : WorkflowElementModel, IActivityModel
{
    public IActivityModel Parent { get; set; }
    public IReadOnlyList<IActivityModel> Children { get; set; } = [];
    public IReadOnlyCollection<IVariableModel> Variables { get; set; } = [];
    public IReadOnlyCollection<IArgumentModel> Arguments { get; set; } = [];
    public IReadOnlyCollection<IPropertyModel> Properties { get; set; } = [];
    public IReadOnlyCollection<IPropertyModel> InternalProperties { get; set; } = [];
    public IActivityContext Context { get; set; } = new ActivityContextModel();
    public string AnnotationText { get; set; }
    public bool IsRootOrActivityContainer { get; set; }

    /// <summary>The activities it holds; its variables, arguments and properties are no display names of the workflow.</summary>
    public override IEnumerable<IWorkflowElement> GetChildren() => Children;

    /// <summary>
    /// Depth-first pre-order, without the activity itself. For children A (which holds A1) and B,
    /// it yields A, A1, B.
    /// </summary>
    public virtual IEnumerable<IVariableContainer> GetChildVariableContainers() =>
        Children.SelectMany(c => new IVariableContainer[] { c }.Concat(c.GetChildVariableContainers()));

    /// <summary>
    /// Arguments come first, then properties. Variables and InternalProperties are not included.
    /// </summary>
    public virtual IEnumerable<IWorkflowElement> GetExpressions() => Arguments.Cast<IWorkflowElement>().Concat(Properties);

    /// <summary>
    /// Only the direct children; deeper activities are not included.
    /// </summary>
    public IEnumerable<IExpressionContainer> GetChildExpressionContainers() => Children;
}

/// <summary>
/// ThenBlock and ElseBlock are looked up among Children by the reader, so they are null when a
/// branch is empty or was not modelled under this activity.
/// </summary>
public sealed class IfElseModel : ActivityModel, IIfElseModel
{
    public IArgumentModel Condition { get; set; }
    public IActivityModel ThenBlock { get; set; }
    public IActivityModel ElseBlock { get; set; }
}

public sealed class TryCatchModel : ActivityModel, ITryCatchModel
{
    public IActivityModel TryBlock { get; set; }
    public IEnumerable<ICatchBlockModel> Catches { get; set; } = [];
    public IActivityModel FinallyBlock { get; set; }
}

public sealed class SwitchModel : ActivityModel, ISwitchModel
{
    public IReadOnlyCollection<ISwitchCaseModel> Cases { get; set; } = [];
}

/// <summary>
/// CaseExpression is the case key as invariant-culture text; Activity is null when the case has no
/// modelled body.
/// </summary>
public sealed class SwitchCaseModel : ISwitchCaseModel
{
    public string CaseExpression { get; set; }
    public IActivityModel Activity { get; set; }
}

public sealed class CatchBlockModel : ICatchBlockModel
{
    public string ExceptionType { get; set; }
    public IActivityModel Activity { get; set; }
}
