/*
 * Defines the common base of inspection elements and the leaf member kinds. The member hierarchy
 * is Variable under Member, and Argument under Variable. Code that accepts a variable model
 * therefore also accepts an argument.
 */
using System.Collections.Generic;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Analyzer.Inspection;

/// <summary>
/// An element of a workflow's inspection model: what it is (Type), where it sits (ImmediateParent)
/// and what it holds (GetChildren).
/// </summary>
public abstract class WorkflowElementModel : IWorkflowElement
{
    public string Id { get; set; }
    public string Type { get; set; }
    public string DisplayName { get; set; }
    public IWorkflowElement ImmediateParent { get; set; }

    /// <summary>
    /// Leaves such as variables, arguments and properties keep this empty default.
    /// </summary>
    public virtual IEnumerable<IWorkflowElement> GetChildren() => [];

    /// <summary>
    /// Element models print as their display name.
    /// </summary>
    public override string ToString() => DisplayName;
}

public class MemberModel : WorkflowElementModel, IMemberModel
{
    public string DefinedExpression { get; set; }
    public string DefaultValue { get; set; }
}

public class VariableModel : MemberModel, IVariableModel
{
}

/// <summary>
/// Arguments inherit from VariableModel, so an argument passes wherever a variable model is
/// expected.
/// </summary>
public sealed class ArgumentModel : VariableModel, IArgumentModel
{
    public ArgumentDirection Direction { get; set; }
}

/// <summary>
/// A property can nest further arguments and properties. The reader leaves both empty for the
/// properties it builds.
/// </summary>
public sealed class PropertyModel : MemberModel, IPropertyModel
{
    public IReadOnlyCollection<IArgumentModel> Arguments { get; set; } = [];
    public IReadOnlyCollection<IPropertyModel> Properties { get; set; } = [];
}

public sealed class ActivityContextModel : IActivityContext
{
    public IReadOnlyCollection<IVariableModel> Variables { get; set; } = [];
    public IReadOnlyCollection<IArgumentModel> WorkflowArguments { get; set; } = [];
    public IReadOnlyCollection<IMemberModel> DelegateArguments { get; set; } = [];
    public IProjectSummary Project { get; set; }
}
