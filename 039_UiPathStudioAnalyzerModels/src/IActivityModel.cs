using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

public interface IActivityModel : IVariableContainer, IExpressionContainer
{
    IActivityModel Parent { get; }
    IReadOnlyList<IActivityModel> Children { get; }
    IReadOnlyCollection<IArgumentModel> Arguments { get; }
    IReadOnlyCollection<IPropertyModel> Properties { get; }
    /// <summary>Properties the designer keeps for itself (for example the view state's IdRef).</summary>
    IReadOnlyCollection<IPropertyModel> InternalProperties { get; }
    IActivityContext Context { get; }
    string AnnotationText { get; }
    /// <summary>The workflow's root activity, or an activity that only holds others (a sequence's body, a branch).</summary>
    bool IsRootOrActivityContainer { get; }
    /// <summary>The package bindings the activity carries (none where its package registers none).</summary>
    IReadOnlyCollection<UiPath.Studio.Activities.Api.PackageBindings.IPackageBindingModel> PackageBindings => [];
}
