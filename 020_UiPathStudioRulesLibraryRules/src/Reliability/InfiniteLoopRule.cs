/*
 * Builds an activity-level rule that, for flowchart activities only, searches the flow graph from
 * the start node for a path that comes back to a node already on it. The first overload seeds a
 * visited set. The recursive overload does a depth-first search over out connections, adding a
 * node on entry and removing it on exit, so the set holds only the current path. The first
 * repeated node found is named in the single error message.
 */
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;

using UiPath.Studio.Analyzer.Models;

using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.RulesLibrary.Rules.Reliability
{
    internal static class InfiniteLoopRule
    {
        private const string RuleId = "ST-REL-006";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IActivityModel> Get()
        {
            return new Rule<IActivityModel>(
                name: LocalizationResources.Strings.ST_REL_006_Name,
                id: RuleId,
                inspector: Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_REL_006_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
        {
            if (activityModel is IFlowchartModel flowchartModel)
            {
                var loopNode = ReportLoopStartingFromNode(flowchartModel);
                if (loopNode != null)
                {
                    return new InspectionResult
                    {
                        ErrorLevel = ruleInstance.ErrorLevel,
                        HasErrors = true,
                        RecommendationMessage = ruleInstance.RecommendationMessage,
                        Messages = new List<string> { string.Format(LocalizationResources.Strings.ST_REL_006_ErrorFormat, flowchartModel.DisplayName, loopNode.DisplayName) }
                    };
                }
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static IFlowNodeModel ReportLoopStartingFromNode(IFlowchartModel flowchartModel)
        {
            // A flowchart without a start node is treated as loop-free.
            if (flowchartModel.StartNode == null)
            {
                return null;
            }

            var visitedNodes = new HashSet<IFlowNodeModel>();
            return ReportLoopStartingFromNode(flowchartModel.StartNode, visitedNodes);
        }

        private static IFlowNodeModel ReportLoopStartingFromNode(IFlowNodeModel currentNode, HashSet<IFlowNodeModel> visitedNodes)
        {
            // Reached only when the node is already on the current path, which means a cycle; for
            // A→B→A the search returns A.
            if (visitedNodes.Contains(currentNode))
            {
                return currentNode;
            }

            visitedNodes.Add(currentNode);

            foreach (var outConection in currentNode.OutConnections)
            {
                var result = ReportLoopStartingFromNode(outConection.Node, visitedNodes);
                if (result != null)
                {
                    return result;
                }
            }

            // Removing the node on backtrack means a node reached by two separate branches, such
            // as A→B→D and A→C→D, is not reported; only a revisit along one path counts. Shared
            // nodes are explored again on each path that reaches them.
            visitedNodes.Remove(currentNode);

            return null;
        }
    }
}
