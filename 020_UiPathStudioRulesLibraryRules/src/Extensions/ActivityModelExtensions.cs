/*
 * Extension helpers that answer questions about an activity model for analyzer rules. They report
 * whether a name matches a variable, workflow argument or delegate argument in the activity's
 * context. They also read its Id property or the nearest ancestor Id, tell whether it is a
 * Sequence or an invoke-workflow activity, and list the arguments and expressions that belong to
 * it. The two collectors both recurse. Arguments are gathered through nested property models.
 * Expressions are gathered through non-activity expression containers, stopping at child
 * activities so that each activity keeps only its own expressions.
 */
using System;
using System.Activities.Statements;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class ActivityModelExtensions
{
    internal static bool IsAssignedMemberVariable(
        this IActivityModel activityModel,
        string assignedMember)
    {
        return IsAssigned(assignedMember, activityModel.Context.Variables);
    }

    internal static bool IsAssignedMemberArgument(
        this IActivityModel activityModel,
        string assignedMember)
    {
        return IsAssigned(assignedMember, activityModel.Context.WorkflowArguments);
    }

    internal static bool IsAssignedMemberDelegateArgument(
        this IActivityModel activityModel,
        string assignedMember)
    {
        return IsAssigned(assignedMember, activityModel.Context.DelegateArguments);
    }

    /// <summary>
    /// A null collection means nothing is declared, so the answer is false; matching is an exact,
    /// case-sensitive comparison of display names.
    /// </summary>
    private static bool IsAssigned(string assignedMember, IReadOnlyCollection<IMemberModel> collection)
    {
        if (collection is null)
        {
            return false;
        }

        return collection.Any(v => v.DisplayName.Equals(assignedMember));
    }

    internal static string GetActivityId(this IActivityModel activityModel)
    {
        return activityModel.Properties.FirstOrDefault(p => p.DisplayName == "Id")
            ?.DefinedExpression;
    }

    public static IEnumerable<IArgumentModel> GetActivityAllLevelsArguments(
        this IActivityModel activityModel)
    {
        var nestedArguments = new List<IArgumentModel>();
        GetPropertyArguments(activityModel.Properties, nestedArguments);
        // Union removes duplicates, so an argument reachable both from a property and from the
        // activity's own Arguments is returned once.
        return nestedArguments.Union(activityModel.Arguments);
    }

    public static bool IsSequence(this IActivityModel model)
    {
        return model.Type.Equals(typeof(Sequence).AssemblyQualifiedName);
    }

    public static bool IsInvoke(this IActivityModel model)
    {
        return model.Type.FromFullyQualifiedName().Equals("UiPath.Core.Activities.InvokeWorkflowFile");
    }

    /// <summary>
    /// Keeps the text before the first space and strips trailing commas, e.g. "Ns.Type,
    /// SomeAssembly" becomes "Ns.Type".
    /// </summary>
    public static string FromFullyQualifiedName(this string fullyQualifiedName)
    {
        var name = fullyQualifiedName.Split(' ').FirstOrDefault();
        return name?.TrimEnd(',');
    }

    private static void GetPropertyArguments(IReadOnlyCollection<IPropertyModel> properties,
        List<IArgumentModel> nestedArguments)
    {
        if (properties is null || !properties.Any())
        {
            return;
        }

        foreach (var propertyModel in properties)
        {
            nestedArguments.AddRange(propertyModel.Arguments);
            GetPropertyArguments(propertyModel.Properties, nestedArguments);
        }
    }

    internal static string GetNearestId(this IWorkflowElement workflowElement)
    {
        // Climbs the parent chain while the element has no Id; the result is null only when no
        // element up to the root has one.
        if (workflowElement.Id is null && workflowElement.ImmediateParent is not null)
        {
            return workflowElement.ImmediateParent.GetNearestId();
        }

        return workflowElement.Id;
    }

    internal static IEnumerable<IExpressionModel> GetExpressionsInScope(this IActivityModel activity)
    {
        if (activity is null)
        {
            return Array.Empty<IExpressionModel>();
        }

        var expressionContainers = new List<IExpressionContainer>{activity};
        FillExpressionContainersInScope(activity);

        return expressionContainers
            .SelectMany(s => s.GetExpressions())
            .OfType<IExpressionModel>()
            .ToList();

        void FillExpressionContainersInScope(IExpressionContainer container)
        {
            foreach (var childContainer in container.GetChildExpressionContainers() ?? Array.Empty<IExpressionContainer>())
            {
                // Child activities form their own scope, so neither they nor anything beneath them
                // is collected here.
                if (childContainer is IActivityModel)
                {
                    continue;
                }
                
                expressionContainers.Add(childContainer);
                FillExpressionContainersInScope(childContainer);
            }
        }
    }
}
