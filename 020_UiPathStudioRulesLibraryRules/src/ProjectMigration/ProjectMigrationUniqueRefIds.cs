/*
 * Finds activities that share the same IdRef value in Visual Basic projects and reports every
 * member of each clash. Inspect skips other expression languages. WalkThrough then does a
 * depth-first pass from the workflow root, recording the first activity seen for each IdRef and
 * gathering later ones into groups in a shared duplicates map. GetErrorMessages turns each group
 * into one activity message per member, listing the other members by display name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Project;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.ProjectMigration
{
    internal class ProjectMigrationUniqueRefIds
    {
        private const string RuleId = "ST-PMG-001";
        private const string IdRefPropertyName = "IdRef";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(Strings.ST_PMG_001_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_PMG_001_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var result = new InspectionResult { HasErrors = false };

            // Projects in any other expression language get the clean result unchanged.
            if (workflowModel.Project.ExpressionLanguage != ExpressionLanguage.VisualBasic.ToString())
            {
                return result;
            }

            var duplicatedIds = new Dictionary<string, List<IActivityModel>>();
            WalkThrough(workflowModel.Root, duplicatedIds);

            if (duplicatedIds.Any())
            {
                result.HasErrors = true;
                result.InspectionMessages = GetErrorMessages(duplicatedIds);
                result.ErrorLevel = ruleInstance.ErrorLevel;
                result.RecommendationMessage = ruleInstance.RecommendationMessage;
            }

            return result;
        }

        /// <summary>
        /// The ids map is created on the top-level call, and that same instance is passed to every
        /// recursive call. IdRef values are therefore compared across the whole tree, not per
        /// branch.
        /// </summary>
        private static void WalkThrough(IActivityModel activityModel, Dictionary<string, List<IActivityModel>> duplicatedIds, Dictionary<string, IActivityModel> ids = null)
        {
            if (activityModel != null)
            {
                // Activities with no IdRef internal property, or with a null expression for it,
                // take no part in the comparison, but their children are still walked.
                var idRef = activityModel.InternalProperties.FirstOrDefault(p => p.DisplayName == IdRefPropertyName)?.DefinedExpression;
                ids ??= new Dictionary<string, IActivityModel>();
                if (idRef != null)
                {
                    if (ids.ContainsKey(idRef))
                    {
                        // On the first clash the group is seeded with the activity recorded
                        // earlier, so it holds every holder of that IdRef. For example, three
                        // activities sharing one value end up as a single group of three.
                        if (!duplicatedIds.TryGetValue(idRef, out var activities))
                        {
                            activities = new List<IActivityModel> { ids[idRef] };
                            duplicatedIds[idRef] = activities;
                        }

                        activities.Add(activityModel);
                    }
                    else
                    {
                        ids[idRef] = activityModel;
                    }
                }

                foreach (var child in activityModel.Children)
                {
                    WalkThrough(child, duplicatedIds, ids);
                }
            }
        }

        private static ICollection<InspectionMessage> GetErrorMessages(Dictionary<string, List<IActivityModel>> duplicateIds)
        {
            var errorMessages = new List<InspectionMessage>();
            foreach (var pair in duplicateIds)
            {
                foreach (var activity in pair.Value)
                {
                    // For a group of A, B and C, the message for A lists "B, C". Exclusion is by
                    // reference, so other members with the same display name still appear.
                    var idList = string.Join(", ", pair.Value.Where(a => a != activity).Select(item => item.DisplayName));
                    errorMessages.Add(new ActivityMessage
                    {
                        ActivityDisplayName = activity.DisplayName,
                        ActivityId = activity.GetActivityId(),
                        SourceMember = null,
                        Message = string.Format(Strings.ST_PMG_001_ErrorFormat, activity.DisplayName, pair.Key, idList)
                    });
                }
            }

            return errorMessages;
        }
    }
}
