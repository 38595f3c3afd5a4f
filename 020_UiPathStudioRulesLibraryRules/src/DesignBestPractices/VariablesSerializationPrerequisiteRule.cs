/*
 * Builds a workflow rule, defaulting to Error, that reports non-serializable variables in scopes
 * around persistence-triggering activities. Inspect starts WalkThrough at the root, and
 * WalkThrough passes each child the chain of ancestor containers. When a container triggers
 * persistence, its ancestors are checked from the root downward. The first state machine or
 * flowchart met has its whole subtree checked, and the loop stops there. Without such an ancestor,
 * the trigger's own subtree is checked instead. A shared set of checked containers means each
 * container's variables are reported at most once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices;

internal static class VariablesSerializationPrerequisiteRule
{
    private const string RuleId = "ST-DBP-025";

    private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

    internal static Rule<IWorkflowModel> Get()
    {
        return new Rule<IWorkflowModel>(Strings.ST_DBP_025_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_DBP_025_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
        };
    }

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var inspectionMessages = new List<InspectionMessage>();

        // The walk starts with no ancestors and an empty checked set; messages accumulate in the
        // shared list.
        WalkThrough(workflowModel.Root, new List<IVariableContainer>(), new HashSet<IVariableContainer>(), inspectionMessages);

        // A result carrying the messages and recommendation is built only when at least one
        // variable was flagged.
        if (inspectionMessages.Count != 0)
        {
            return new InspectionResult
            {
                ErrorLevel = ruleInstance.ErrorLevel,
                HasErrors = true,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                InspectionMessages = inspectionMessages,
            };
        }

        return new InspectionResult
        {
            HasErrors = false,
        };
    }

    private static void WalkThrough(IVariableContainer container, IEnumerable<IVariableContainer> parentsStack, ISet<IVariableContainer> checkedNodes, List<InspectionMessage> messageList)
    {
        // Containers already verified are skipped, so their subtree is not walked again.
        if (container == null || checkedNodes.Contains(container))
        {
            return;
        }

        var isInsidePersistInWorkflow = false;
        var (isPersistenceTrigger, persistentActivityName) = container.CheckPersistance();

        if (isPersistenceTrigger)
        {
            // The stack is ordered root first, because each recursive call appends its container
            // at the end. Example: Root, Flowchart F, Sequence S, then the trigger. Root's own
            // variables are checked, then F's whole subtree, which also covers S.
            foreach (var node in parentsStack)
            {
                if (node is IStateMachineModel or IFlowchartModel)
                {
                    VerifyIfSerializableRecursive(node, checkedNodes, persistentActivityName, messageList);
                    isInsidePersistInWorkflow = true;
                    break;
                }

                VerifyIfSerializable(node, checkedNodes, persistentActivityName, messageList);
            }

            // Only reached when no state machine or flowchart ancestor exists; the trigger's
            // descendants are then checked too.
            if (!isInsidePersistInWorkflow)
            {
                VerifyIfSerializableRecursive(container, checkedNodes, persistentActivityName, messageList);
            }
        }
        else
        {
            // The search descends only through non-trigger containers; below a trigger, the
            // verification calls above take over.
            foreach (var node in container.GetChildVariableContainers())
            {
                // Concat builds a fresh sequence per child, so siblings never appear in each
                // other's ancestor chains.
                WalkThrough(node, parentsStack.Concat(new[] { container }), checkedNodes, messageList);
            }
        }
    }

    private static void VerifyIfSerializable(IVariableContainer container, ISet<IVariableContainer> checkedNodes, string persistentActivityName, List<InspectionMessage> messageList)
    {
        if (checkedNodes.Contains(container))
        {
            return;
        }

        foreach (var variable in container.Variables)
        {
            // Only an explicit NotSerializable result produces a message; any other result passes.
            if (variable.IsSerializable() == IsSerializableResult.NotSerializable)
            {
                messageList.Add(
                    new ActivityMessage
                    {
                        Message = string.Format(Strings.ST_DBP_025_ErrorFormat, variable?.DisplayName, container.DisplayName, persistentActivityName),
                        ActivityId = container.GetNearestId(),
                    });
            }
        }

        // Marking happens after the variables are inspected, so later visits from either path skip
        // this container.
        checkedNodes.Add(container);
    }

    private static void VerifyIfSerializableRecursive(IVariableContainer container, ISet<IVariableContainer> checkedNodes, string persistentActivityName, List<InspectionMessage> messageList)
    {
        // The recursion also stops at containers recorded earlier, without visiting their
        // children.
        if (checkedNodes.Contains(container))
        {
            return;
        }

        VerifyIfSerializable(container, checkedNodes, persistentActivityName, messageList);

        foreach (var child in container.GetChildVariableContainers())
        {
            VerifyIfSerializableRecursive(child, checkedNodes, persistentActivityName, messageList);
        }
    }
}
