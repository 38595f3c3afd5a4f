/*
 * Reports flowchart nodes and state-machine states that no path from the start node or initial
 * state reaches. VisitActivity walks the workflow from its root, collecting every flow node and
 * state into one set and every reached one into another. Inspect then reports, by display name,
 * each collected node missing from the reached set. Ordinary activities are only descended through
 * and are never reported themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability;

internal static class UnreachableActivitiesRule
{
    private const string RuleId = "ST-MRD-004";
    private const System.Diagnostics.TraceLevel DefaultErrorLevel = System.Diagnostics.TraceLevel.Warning;

    internal static Rule<IWorkflowModel> Get() => new(
        Strings.ST_MRD_004_Name,
        RuleId,
        Inspect) { RecommendationMessage = Strings.ST_MRD_004_Recommendation, DefaultErrorLevel = DefaultErrorLevel };

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var root = workflowModel.Root;
        if (root is not null)
        {
            // The sets span every flowchart and state machine met during the walk, so nested
            // diagrams are checked in the same pass.
            var (allNodes, reachableNodes) = VisitActivity(root);
            var unreachableNodes = new List<IInspectionObject>();
            foreach (var node in allNodes)
            {
                if (!reachableNodes.Contains(node))
                {
                    unreachableNodes.Add(node);
                }
            }

            if (unreachableNodes.Count > 0)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    Messages = unreachableNodes.Select(node => string.Format(Strings.ST_MRD_004_ErrorFormat, node.DisplayName)).ToList(),
                    RecommendationMessage = ruleInstance.RecommendationMessage
                };
            }
        }

        // A missing root and a fully reachable graph both yield a clean result with no error level
        // set.
        return new InspectionResult
        {
            HasErrors = false,
        };
    }

    private static Tuple<HashSet<IInspectionObject>, HashSet<IInspectionObject>> VisitActivity(IActivityModel root)
    {
        var allNodes = new HashSet<IInspectionObject>();
        // keep track of node and their already visited children nodes
        var reachableNodes = new HashSet<IInspectionObject>();
        VisitActivityRecursive(root, allNodes, reachableNodes);
        return Tuple.Create(allNodes, reachableNodes);
    }

    private static void VisitActivityRecursive(
        IActivityModel activityNode,
        HashSet<IInspectionObject> allNodes,
        HashSet<IInspectionObject> reachableNodes)
    {
        switch (activityNode)
        {
            // Flowcharts and state machines replace the default visit because their contents are
            // reached only through connections. An unconnected node's child activity, and any
            // diagram nested inside it, is therefore never walked or reported.
            case IFlowchartModel flowchartModel:
                VisitFlowchart(allNodes, reachableNodes, flowchartModel);

                return;
            case IStateMachineModel stateMachineModel:
                VisitStateMachine(allNodes, reachableNodes, stateMachineModel);

                return;
        }

        // Default Visit
        foreach (var childActivityNode in activityNode.Children)
        {
            VisitActivityRecursive(childActivityNode, allNodes, reachableNodes);
        }
    }

    private static void VisitStateMachine(
        HashSet<IInspectionObject> allNodes,
        HashSet<IInspectionObject> reachableNodes,
        IStateMachineModel stateMachineModel)
    {
        // retrieve all state nodes
        foreach (var stateNode in stateMachineModel.States)
        {
            allNodes.Add(stateNode);
        }

        // Without an initial state every state stays unreached and is reported.
        if (stateMachineModel.InitialState is not null)
        {
            VisitStateNodesRecursive(stateMachineModel.InitialState, allNodes, reachableNodes);
        }
    }

    private static void VisitFlowchart(
        HashSet<IInspectionObject> allNodes,
        HashSet<IInspectionObject> reachableNodes,
        IFlowchartModel flowchartModel)
    {
        // retrieve all the flow nodes
        foreach (var flowNode in flowchartModel.Nodes)
        {
            allNodes.Add(flowNode);
        }

        // For example, if StartNode A connects to B and a node C has no incoming connection, A and
        // B are reached and only C is reported.
        if (flowchartModel.StartNode is not null)
        {
            VisitFlowNodesRecursive(flowchartModel.StartNode, allNodes, reachableNodes);
        }
    }

    private static void VisitStateNodesRecursive(
        IStateModel stateNode,
        HashSet<IInspectionObject> allNodes,
        HashSet<IInspectionObject> reachableNodes)
    {
        // The reached set doubles as the visited set, so transition cycles between states end here
        // instead of recursing forever.
        if (reachableNodes.Contains(stateNode))
        {
            return;
        }
        
        reachableNodes.Add(stateNode);
        // Only Entry, Exit and transition targets are followed from a state.
        if (stateNode.Entry is not null)
        {
            VisitActivityRecursive(stateNode.Entry, allNodes, reachableNodes);
        }
        if (stateNode.Exit is not null)
        {
            VisitActivityRecursive(stateNode.Exit, allNodes, reachableNodes);
        }

        foreach (var transition in stateNode.Transitions)
        {
            if (transition.To is not null)
            {
                VisitStateNodesRecursive(transition.To, allNodes, reachableNodes);
            }
        }
    }

    private static void VisitFlowNodesRecursive(IFlowNodeModel flowNode,
        HashSet<IInspectionObject> allNodes,
        HashSet<IInspectionObject> reachableNodes)
    {
        // Guards against loops in the flowchart; a node entered through several connections is
        // walked once.
        if (reachableNodes.Contains(flowNode))
        {
            return;
        }

        reachableNodes.Add(flowNode);
        if (flowNode.ChildActivity is not null)
        {
            VisitActivityRecursive(flowNode.ChildActivity, allNodes, reachableNodes);
        }
        foreach (var flowNodeOutConnection in flowNode.OutConnections)
        {
            // Every outgoing connection is followed, so all branches of a decision node count as
            // reachable regardless of their conditions.
            VisitFlowNodesRecursive(flowNodeOutConnection.Node, allNodes, reachableNodes);
        }
    }
}
