/*
 * Builds a workflow-level rule that, only in Visual Basic projects, walks every activity and runs
 * each argument's defined expression and each variable's default value through an expression
 * analyzer. Inspect creates the analyzer once and passes it, together with a shared message list,
 * down the recursive walk. SearchForSyntaxErrors is generic over member models, so one routine
 * serves both arguments and variables, and a lambda picks the expression text for each. Any
 * non-empty result from GetCollectionInitializersList counts as a finding, and one message is
 * recorded per offending member.
 */
using System.Linq;
using System.Collections.Generic;

using UiPath.Project;

using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using System.Diagnostics;

namespace UiPath.Studio.RulesLibrary.Rules.ProjectMigration
{
    internal class ProjectMigrationIncompatibleExpressions
    {
        private const string RuleId = "ST-PMG-002";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(
                name: LocalizationResources.Strings.ST_PMG_002_Name,
                id: RuleId,
                inspector: Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_PMG_002_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var analysisResult = new InspectionResult { HasErrors = false };
            // The comparison is against the enum value's name string, so any other expression
            // language returns the clean result without building an analyzer.
            if (workflowModel.Project.ExpressionLanguage != ExpressionLanguage.VisualBasic.ToString())
                return analysisResult;

            var expressionAnalyzerFactory = new ExpressionAnalyzerFactory();
            // Obtained for the project's language, which past the check above is the Visual Basic
            // name. The same instance is reused for every expression in the tree.
            var expressionTokenizer = expressionAnalyzerFactory.GetIExpressionAnalyzer(workflowModel.Project.ExpressionLanguage);
            var syntaxErrors = new List<InspectionMessage>();
            WalkThrough(workflowModel.Root, expressionTokenizer, syntaxErrors);

            if (syntaxErrors.Any())
            {
                analysisResult.HasErrors = true;
                analysisResult.InspectionMessages = syntaxErrors;
                analysisResult.ErrorLevel = ruleInstance.ErrorLevel;
                analysisResult.RecommendationMessage = ruleInstance.RecommendationMessage;
            }

            return analysisResult;
        }

        private static void WalkThrough(IActivityModel activityModel, IExpressionTokenizer expressionTokenizer, List<InspectionMessage> syntaxErrors)
        {
            if (activityModel is null)
                return;

            // Arguments and variables are checked before descending, so a parent's messages
            // precede its children's.
            SearchForSyntaxErrors(activityModel, activityModel.Arguments, (a) => a.DefinedExpression, expressionTokenizer, syntaxErrors);
            SearchForSyntaxErrors(activityModel, activityModel.Variables, (v) => v.DefaultValue, expressionTokenizer, syntaxErrors);

            foreach (var child in activityModel.Children)
            {
                WalkThrough(child, expressionTokenizer, syntaxErrors);
            }
        }

        private static void SearchForSyntaxErrors<T>(IActivityModel activityModel, IReadOnlyCollection<T> members, System.Func<T, string> targetExpression,
            IExpressionTokenizer expressionTokenizer, List<InspectionMessage> syntaxErrors) where T : IMemberModel
        {
            // A null member collection is skipped rather than enumerated.
            if (members is not null && members.Any())
            {
                foreach (var argument in members)
                {
                    // The selector is called again when formatting the message, so the reported
                    // text is the same expression that was checked. The member itself is attached
                    // as SourceMember.
                    var tokenizerErrors = expressionTokenizer.GetCollectionInitializersList(targetExpression(argument));

                    if (tokenizerErrors.Any())
                    {
                        syntaxErrors.Add(new ActivityMessage
                        {
                            ActivityDisplayName = activityModel.DisplayName,
                            ActivityId = activityModel.GetActivityId(),
                            SourceMember = argument,
                            Message = string.Format(LocalizationResources.Strings.ST_PMG_002_ErrorFormat, activityModel.DisplayName, argument.DisplayName, targetExpression(argument))
                        });
                    }
                }
            }
        }
    }
}
