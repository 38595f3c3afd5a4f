/*
 * Reports flowcharts nested too deeply inside other flowcharts, with the depth limit set by a
 * parameter. WalkThrough makes a pre-order pass from the root. It stores, for every activity, the
 * number of flowcharts on its path, itself included, and it derives this from the level already
 * stored for the parent. Inspect then keeps only the flowchart entries. It reports each one whose
 * level reaches LayersCount, which defaults to 2, as an ActivityMessage. The levels dictionary is
 * the only state the two methods share, and it is created fresh for each inspection.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class MultipleFlowchartLayersRule
    {
        private const string RuleId = "ST-DBP-007";
        private const string LayersCountParamKey = "LayersCount";
        private const string ConstraintRegex = @"[+]?\d+";
        /// <summary>
        /// With the default 2, a top-level flowchart (level 1) passes, and every flowchart nested
        /// anywhere inside it (level 2 or more) is reported.
        /// </summary>
        private const int LayersCountDefaultValue = 2;
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
        internal static UiPath.Studio.Activities.Api.Analyzer.Rules.Rule<IWorkflowModel> Get()
        {
            var retVal = new UiPath.Studio.Activities.Api.Analyzer.Rules.Rule<IWorkflowModel>(name: Strings.ST_DBP_007_Name, id: RuleId,
                                                  inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_007_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            retVal.Parameters.Add(LayersCountParamKey, new Parameter
            {
                Key = LayersCountParamKey,
                LocalizedDisplayName = Strings.ST_DBP_007_LayerCountParameter,
                DefaultValue = LayersCountDefaultValue.ToString(),
                ConstraintRegex = ConstraintRegex
            });

            return retVal;
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel,
                                                UiPath.Studio.Activities.Api.Analyzer.Rules.Rule ruleInstance)
        {
            int layersCountValue = GetLayersCountValue(ruleInstance);
            List<InspectionMessage> messages = new List<InspectionMessage>();

            Dictionary<IActivityModel, int> levelsDictionary = new Dictionary<IActivityModel, int>();

            // A null root adds nothing, so an empty workflow yields an empty dictionary and no
            // errors.
            WalkThrough(workflowModel.Root, levelsDictionary);

            // Non-flowchart entries exist only to carry levels down to their descendants, so they
            // are dropped here.
            foreach (KeyValuePair<IActivityModel, int> keyValuesPair in levelsDictionary.Where(t => t.Key is IFlowchartModel).ToList())
            {
                // The comparison is inclusive: a flowchart whose level equals the threshold is
                // reported. Setting LayersCount to 1 reports every flowchart, including the
                // outermost.
                if (keyValuesPair.Value >= layersCountValue)
                {
                    messages.Add(new ActivityMessage()
                    {
                        Message = string.Format(Strings.ST_DBP_007_ErrorMessage, keyValuesPair.Key.DisplayName, workflowModel.DisplayName),
                        ActivityId = keyValuesPair.Key.Id,
                        ActivityDisplayName = keyValuesPair.Key.DisplayName,
                    });
                }
            }

            if (messages.Count > 0)
            {
                return new InspectionResult()
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = messages
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static int GetLayersCountValue(UiPath.Studio.Activities.Api.Analyzer.Rules.Rule ruleInstance)
        {
            // A missing or unparsable value falls back to 2, in the same way as in the other
            // parameterized rules.
            if (ruleInstance.Parameters.TryGetValue(LayersCountParamKey, out var parameter) && int.TryParse(parameter.Value, out var retVal))
            {
                return retVal;
            }

            return LayersCountDefaultValue;
        }

        private static void WalkThrough(IActivityModel activityModel, Dictionary<IActivityModel, int> levelsDictionary)
        {
            if (activityModel == null)
            {
                return;
            }

            // This relies on pre-order traversal: a parent is stored before its children are
            // visited, so the lookup normally finds it. The else branch covers the root and any
            // activity whose Parent is null or is not found as a key.
            if (activityModel.Parent != null && levelsDictionary.TryGetValue(activityModel.Parent, out var parentLevel))
            {
                // Example: root Flowchart A gets 1, a Sequence inside it gets 1, a Flowchart B in
                // that Sequence gets 2, and a Flowchart C inside B gets 3; with the default
                // threshold, B and C are reported.
                levelsDictionary[activityModel] = parentLevel + (activityModel is IFlowchartModel ? 1 : 0);
            }
            else
            {
                // A starting point counts as level 1 only if it is itself a flowchart.
                levelsDictionary[activityModel] = activityModel is IFlowchartModel ? 1 : 0;
            }

            // Every child is visited with no early stop, so all nested flowcharts receive levels.
            foreach (var childActivityModel in activityModel.Children)
            {
                WalkThrough(childActivityModel, levelsDictionary);
            }
        }
    }
}
