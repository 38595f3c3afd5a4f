/*
 * Finds variables declared in a workflow's activity tree that no expression refers to. Inspect
 * walks the tree from the root and records every visited activity. It also records every context
 * variable whose name appears as an identifier token in an activity's expressions. It then reports
 * each declared variable, including those of state machine states, that was never recorded. Under
 * the StudioX profile, helper-flagged variables are skipped and activity ids are left out. When no
 * saved-values variable exists, values saved for later that are initialized but never used are
 * reported as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Project.ProjectData;
using UiPath.Shared.Extensions;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis;
using UiPath.Studio.Workflow.CodeAnalysis.Utilities;
using UiPath.Activities.Contracts.CodeAnalysis;
using System.Diagnostics;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils;

namespace UiPath.Studio.RulesLibrary.Rules.Usage
{
    internal static class UnusedVariablesRule
    {
        private const string RuleId = "ST-USG-009";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        /// <summary>
        /// The profile is captured by the closure, so every inspection of this rule instance uses
        /// the profile given here. StudioX behaviour is chosen by comparing it to
        /// ProjectProfile.StudioX.ToString().
        /// </summary>
        internal static Rule<IWorkflowModel> Get(string profile)
        {
            return new Rule<IWorkflowModel>(Strings.ST_USG_009_Name, RuleId, (IWorkflowModel workflowModel, Rule ruleInstance) =>
            {
                return Inspect(workflowModel, ruleInstance, profile);
            })
            {
                RecommendationMessage = Strings.ST_USG_009_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel,
                ApplicableScopes = new List<string>() { "BusinessRule", "DevelopmentRule" }
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance, string profile)
        {
            var result = new InspectionResult
            {
                HasErrors = false
            };

            var messages = GetInspectionMessage(workflowModel.Root, workflowModel.Project.ExpressionLanguage, profile);

            // This extra check runs only for StudioX with no saved-values variable.
            // GetUnusedSavedForLaterInspectMessages repeats the existence test, so it also returns
            // an empty list on its own when that variable exists.
            if (profile == ProjectProfile.StudioX.ToString() && !StudioXVariablesHelper.SavedValuesVariableExists(workflowModel))
            {
                var savedInspectMessages = GetUnusedSavedForLaterInspectMessages(workflowModel);

                messages.AddRange(savedInspectMessages);
            }

            // The result starts as HasErrors = false and gets a level, messages and recommendation
            // only when at least one message was produced.
            if (messages.Count > 0)
            {
                result.ErrorLevel = ruleInstance.ErrorLevel;
                result.HasErrors = true;
                result.InspectionMessages = messages;
                result.RecommendationMessage = ruleInstance.RecommendationMessage;
            }

            return result;
        }

        /// <summary>
        /// Unused variables are judged only after the whole tree has been walked. A variable
        /// declared on an outer activity may be used by an expression deep below it, so checking
        /// during the walk would report it too early.
        /// </summary>
        private static List<InspectionMessage> GetInspectionMessage(IActivityModel root, string expressionLanguage, string profile)
        {
            var usedVariables = new HashSet<IVariableModel>();
            var visitedActivities = new HashSet<IActivityModel>();

            VisitActivityRecursive(root, usedVariables, visitedActivities, expressionLanguage);

            var messages = new List<InspectionMessage>();

            foreach (var visitedActivity in visitedActivities)
            {
                var activityId = visitedActivity.GetActivityId();
                var variables = new List<IVariableModel>(visitedActivity.Variables);

                // Variables declared on the states are added to the state machine's list. They are
                // reported under the state machine's id and display name.
                if (visitedActivity is IStateMachineModel stateMachineModel)
                {
                    stateMachineModel.States.ForEach(state => variables.AddRange(state.Variables));
                }

                foreach (var variable in variables)
                {
                    // A variable is reported only when all three hold: no scanned expression
                    // matched it, it is not ignored for StudioX, and it is not a SequenceX
                    // workbook variable of this activity.
                    if (!usedVariables.Contains(variable)
                        && !IsStudioXIgnoredVariable(profile, variable)
                        && !SequenceXWorkbookVariableHelper.IsSequenceXWorkbookVariable(visitedActivity, variable))
                    {
                        messages.Add(new ActivityMessage
                        {
                            ActivityId = profile != ProjectProfile.StudioX.ToString() ? activityId : null,
                            Message = string.Format(Strings.ST_USG_009_ErrorFormat, variable.DisplayName),
                            SourceMember = variable,
                            ActivityDisplayName = visitedActivity.DisplayName,
                        });
                    }
                }
            }

            return messages;
        }

        private static void VisitActivityRecursive(IActivityModel activityNode, HashSet<IVariableModel> usedVariables, HashSet<IActivityModel> visitedActivities, string expressionLanguage)
        {
            if (activityNode == null)
            {
                return;
            }

            // Because the set holds each activity once, an activity reached more than once still
            // has its variables listed once in GetInspectionMessage.
            visitedActivities.Add(activityNode);

            usedVariables.UnionWith(GetUsedVariablesFromActivity(activityNode, expressionLanguage));

            foreach (var child in activityNode.Children)
            {
                // Each child is scanned here and again when its own recursive visit starts; the
                // set union keeps each variable once.
                usedVariables.UnionWith(GetUsedVariablesFromActivity(child, expressionLanguage));
                VisitActivityRecursive(child, usedVariables, visitedActivities, expressionLanguage);
            }
        }

        private static HashSet<IVariableModel> GetUsedVariablesFromActivity(IActivityModel activity, string expressionLanguage)
        {
            var usedVariables = new HashSet<IVariableModel>();
            // An activity without context variables contributes nothing. Tokens are matched only
            // against the variables in the activity's context, so a name that is not in scope
            // marks nothing as used.
            if (activity == null || activity.Context.Variables == null)
            {
                return usedVariables;
            }

            var expressions = activity.GetExpressionsInScope();
            foreach (var expression in expressions)
            {
                // Only expressions that are IMemberModel with a non-null DefinedExpression are
                // tokenized.
                string definedExpression = (expression as IMemberModel)?.DefinedExpression;
                if (definedExpression != null)
                {
                    usedVariables.UnionWith(GetUsedVariablesFromExpression(definedExpression, expressionLanguage, activity.Context.Variables));
                }
            }
            return usedVariables;
        }

        private static HashSet<IVariableModel> GetUsedVariablesFromExpression(string expression, string expressionLanguage, IEnumerable<IVariableModel> contextVariables)
        {
            var usedVariables = new HashSet<IVariableModel>();
            if (expression == null)
            {
                return usedVariables;
            }

            var expressionAnalyzer = new ExpressionAnalyzerFactory().GetIExpressionAnalyzer(expressionLanguage);
            var tokens = expressionAnalyzer.GetIdentifierAndLiteralList(expression, null);
            // For the Visual Basic tokenizer, matching ignores case, so token total marks variable
            // Total as used; for any other analyzer the names must match exactly.
            StringComparison comparisonType = expressionAnalyzer is not VisualBasicExpressionTokenizer ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (var token in tokens)
            {
                // A name match counts only for Identifier tokens, so a literal spelled Total does
                // not mark Total as used. When several names match under case-insensitive
                // comparison, FirstOrDefault keeps only the first.
                var variable = contextVariables.FirstOrDefault(v => v.DisplayName.Equals(token.StringRepresentation, comparisonType));
                if (token.Type.Equals(TokenType.Identifier) && variable != null)
                {
                    usedVariables.Add(variable);
                }
            }
            return usedVariables;
        }

        private static List<InspectionMessage> GetUnusedSavedForLaterInspectMessages(IWorkflowModel workflowModel)
        {
            var messages = new List<InspectionMessage>();

            if (!StudioXVariablesHelper.SavedValuesVariableExists(workflowModel))
            {
                var savedForLaterParser = new SavedForLaterTreeParser();

                // Each unused saved-for-later entry becomes a message in the ST_USG_029 format
                // with its variable as source member and no activity id or display name.
                messages = savedForLaterParser.GetSavedForLaterInfo(workflowModel)
                                             .Where(IsUnused)
                                             .ToList()
                                             .Select(v => new ActivityMessage
                                             {
                                                 Message = string.Format(Strings.ST_USG_029_ErrorFormat, v.Variable.DisplayName),
                                                 SourceMember = v.Variable,
                                             })
                                             .ToList<InspectionMessage>();
            }

            return messages;
        }

        private static bool IsUnused(SavedForLaterInfo info)
        {
            // An entry with no first initialization, or a null entry, counts as used. For example,
            // an entry with FirstInitialization set and FirstUsage null returns true and is
            // reported.
            if (info?.FirstInitialization == null)
            {
                return false;
            }
            return info?.FirstUsage == null;
        }

        private static bool IsStudioXIgnoredVariable(string profile, IVariableModel variable)
        {
            // The helper is consulted only under the StudioX profile; for any other profile no
            // variable is ignored here.
            return profile == ProjectProfile.StudioX.ToString() && StudioXVariablesHelper.IsStudioXIgnoredVariable(variable);
        }
    }
}
