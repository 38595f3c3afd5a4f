/*
 * Settable models of a workflow built as a tree. A WorkflowModel holds its root ActivityModel, and
 * each ActivityModel holds its parent, its children and its members. MemberModel stands for
 * variables, arguments and properties alike. The Get methods walk this tree through the Analyzer
 * model interfaces.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.DataBaseServer.Shared.Models.Workflow;

/// <summary>A workflow of the project as the database service reads it.</summary>
public sealed class WorkflowModel : IWorkflowModel
{
    public string DisplayName { get; set; }
    /// <summary>The path relative to the project folder.</summary>
    public string RelativePath { get; set; }
    public IActivityModel Root { get; set; }
    /// <summary>
    /// Collections start empty, so walking a model meets null only where a setter assigns one.
    /// </summary>
    public IReadOnlyCollection<IArgumentModel> Arguments { get; set; } = [];
    public IReadOnlyCollection<string> ImportedNamespaces { get; set; } = [];
    public IProjectSummary Project { get; set; }
    public IReadOnlyCollection<string> Assemblies { get; set; } = [];
    public ITriggerModel TriggerModel { get; set; }
}

public sealed class ActivityModel : IActivityModel
{
    public string Id { get; set; }
    public string Type { get; set; }
    public string DisplayName { get; set; }
    /// <summary>
    /// Always the same object as Parent, so setting Parent sets both.
    /// </summary>
    public IWorkflowElement ImmediateParent => Parent;
    public IActivityModel Parent { get; set; }
    public IReadOnlyList<IActivityModel> Children { get; set; } = [];
    public IReadOnlyCollection<IVariableModel> Variables { get; set; } = [];
    public IReadOnlyCollection<IArgumentModel> Arguments { get; set; } = [];
    public IReadOnlyCollection<IPropertyModel> Properties { get; set; } = [];
    public IReadOnlyCollection<IPropertyModel> InternalProperties { get; set; } = [];
    public IActivityContext Context { get; set; }
    public string AnnotationText { get; set; }
    public bool IsRootOrActivityContainer { get; set; }
    public IReadOnlyCollection<IPackageBindingModel> PackageBindings { get; set; } = [];

    /// <summary>
    /// Order: variables, then arguments, then properties, then child activities. InternalProperties
    /// and PackageBindings are not included.
    /// </summary>
    public IEnumerable<IWorkflowElement> GetChildren() =>
        Variables.Cast<IWorkflowElement>().Concat(Arguments).Concat(Properties).Concat(Children);

    /// <summary>
    /// Depth first, each child before its own descendants, and this activity itself is left out.
    /// Example: children A (with child A1) and B give A, A1, B.
    /// </summary>
    public IEnumerable<IVariableContainer> GetChildVariableContainers() =>
        Children.SelectMany(c => new IVariableContainer[] { c }.Concat(c.GetChildVariableContainers()));

    /// <summary>
    /// Only arguments and properties count as expressions; variables and child activities are left
    /// out.
    /// </summary>
    public IEnumerable<IWorkflowElement> GetExpressions() => Arguments.Cast<IWorkflowElement>().Concat(Properties);

    /// <summary>
    /// Only direct children, unlike GetChildVariableContainers, so a caller recurses for deeper
    /// ones.
    /// </summary>
    public IEnumerable<IExpressionContainer> GetChildExpressionContainers() => Children;
}

/// <summary>
/// A variable, argument or property of an activity, by its name. <see cref="IsLiteral"/> tells a
/// value written as text from an expression.
/// </summary>
public class MemberModel : IArgumentModel, IPropertyModel, Activity.Interfaces.IMemberModelInternal
{
    public string Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Always equals Name; there is no separate display text.
    /// </summary>
    public string DisplayName => Name;
    public string Type { get; set; }
    public IWorkflowElement ImmediateParent { get; set; }
    public string DefinedExpression { get; set; }
    public string DefaultValue { get; set; }
    public bool IsLiteral { get; set; }
    public ArgumentDirection Direction { get; set; }
    public IReadOnlyCollection<IArgumentModel> Arguments { get; set; } = [];
    public IReadOnlyCollection<IPropertyModel> Properties { get; set; } = [];

    /// <summary>
    /// A member's own nested members: arguments first, then properties.
    /// </summary>
    public IEnumerable<IWorkflowElement> GetChildren() => Arguments.Cast<IWorkflowElement>().Concat(Properties);
}
