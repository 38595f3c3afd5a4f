/*
 * Classifies a Type by flowchart role through seven boolean checks: flowchart, node, switch,
 * decision, step, split and merge.
 */
using System;

namespace System.Activities.Presentation.Common.Wrappers
{
    public interface IFlowchartBehaviorCheck
    {
        bool IsFlowchart(Type type);

        bool IsFlowNode(Type type);

        bool IsFlowSwitch(Type type);

        bool IsFlowDecision(Type type);

        bool IsFlowStep(Type type);

        bool IsFlowSplit(Type type);

        bool IsFlowMerge(Type type);
    }
}
