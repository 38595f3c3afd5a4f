/*
 * Workflow analyzer rule that reports an activity when one of its chosen arguments is given an
 * expression built only from literal tokens. Get builds the rule and registers four
 * comma-separated list parameters with their defaults, and the analyzer later calls Inspect for
 * each activity with the configured rule instance. Inspect first filters by the activity's type
 * name against the include and exclude activity lists. It then filters each argument by display
 * name against the property lists and tokenizes what is left with the expression analyzer for the
 * project's language. The first argument whose tokens are all literals ends the inspection with
 * one error naming the activity.
 */
using System;
using System.Diagnostics;
using System.Linq;
using UiPath.Activities.Contracts.CodeAnalysis;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.CodeAnalysis;

namespace UiPath.Studio.RulesLibrary.Rules.Usage
{
    internal static class HardcodedActivityArgumentsRule
    {
        private const string RuleId = "ST-USG-005";

        private const string IncludeActParameterKey = "IncludeActivities";
        /// <summary>
        /// By default only these two types are checked, so every other activity passes until the
        /// IncludeActivities parameter is changed. Entries are compared with the activity's type
        /// name up to its first comma.
        /// </summary>
        private const string DefaultIncludeActivitiesList =
            "System.Activities.Statements.StateMachine,System.Activities.Statements.State";
        private const string ExcludeActParameterKey = "ExcludeActivities";
        private const string DefaultExcludeActivitiesList = "";
        private const string IncludePropParameterKey = "IncludeProperties";
        private const string DefaultIncludePropList = "*";
        private const string ExcludePropParameterKey = "ExcludeProperties";
        /// <summary>
        /// Entries are compared with argument display names, not property names, so each entry must
        /// match an argument's label exactly once the list is split at commas.
        /// </summary>
        private const string DefaultExcludePropList =
            "Fuzzy Selector, Selector, " +
            "Window selector (Application instance), Message, Attribute, " +
            "StartingCell, SheetName, StatusText, Text, EndPoint, Name, WorkflowFileName, AssetName";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
        private const char ListItemsDelimiter = ',';
        /// <summary>
        /// Serves as the wildcard for both the activity lists and the property lists, but only when
        /// it is the parameter's whole value. A "*" inside a longer list is matched as an ordinary
        /// entry.
        /// </summary>
        private const string WildcardActivity = "*";

        internal static Rule<IActivityModel> Get()
        {
            Rule<IActivityModel> activitiesRule =
                new(Strings.ST_USG_005_Name,
                    RuleId,
                    Inspect)
                {
                    RecommendationMessage = Strings.ST_USG_005_Recommendation,
                    DefaultErrorLevel = DefaultErrorLevel,
                };
            // Each parameter is stored under the same key as its Key property, and Inspect reads
            // the values back by these keys, so renaming one key without the other breaks the
            // lookup.
            activitiesRule.Parameters.Add(
                IncludeActParameterKey,
                new Parameter
                {
                    Key = IncludeActParameterKey,
                    LocalizedDisplayName = Strings.ST_USG_005_ParamIncludeActivities,
                    DefaultValue = DefaultIncludeActivitiesList,
                });
            activitiesRule.Parameters.Add(
                ExcludeActParameterKey,
                new Parameter
                {
                    Key = ExcludeActParameterKey,
                    LocalizedDisplayName = Strings.ST_USG_005_ParamExcludeActivities,
                    DefaultValue = DefaultExcludeActivitiesList,
                });
            activitiesRule.Parameters.Add(
                IncludePropParameterKey,
                new Parameter
                {
                    Key = IncludePropParameterKey,
                    LocalizedDisplayName = Strings.ST_USG_005_ParamIncludeProperties,
                    DefaultValue = DefaultIncludePropList,
                });
            activitiesRule.Parameters.Add(
                ExcludePropParameterKey,
                new Parameter
                {
                    Key = ExcludePropParameterKey,
                    LocalizedDisplayName = Strings.ST_USG_005_ParamExcludeProperties,
                    DefaultValue = DefaultExcludePropList,
                });

            return activitiesRule;
        }

        private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
        {
            var expressionLanguage = activityModel.Context.Project.ExpressionLanguage;

            var includeActList = ruleInstance.Parameters[IncludeActParameterKey].Value;
            var excludeActList = ruleInstance.Parameters[ExcludeActParameterKey].Value;
            var includePropList = ruleInstance.Parameters[IncludePropParameterKey].Value;
            var excludePropList = ruleInstance.Parameters[ExcludePropParameterKey].Value;
            
            // An empty include list or a wildcard exclude list switches the rule off before any
            // list is split.
            if (includeActList == string.Empty || includePropList == string.Empty ||
                excludeActList == WildcardActivity || excludePropList == WildcardActivity)
                return new InspectionResult { HasErrors = false };

            // The type string is cut at its first comma, so an assembly-qualified name such as
            // "System.Activities.Statements.State, System.Activities" becomes
            // "System.Activities.Statements.State" for comparison.
            var currentActivity = activityModel.Type.Split(ListItemsDelimiter)[0].Trim();

            // With the wildcard the list holds only the current type, so the inclusion check below
            // always passes.
            var includeActivities = includeActList == WildcardActivity
                ? [currentActivity]
                : includeActList.SplitByAndTrim(ListItemsDelimiter);

            var excludeActivities = excludeActList == string.Empty
                ? []
                : excludeActList.SplitByAndTrim(ListItemsDelimiter);
            // When the property list is the wildcard this yields ["*"], which goes unused because
            // the loop puts each argument's own name in its place.
            var includeProperties = includePropList.SplitByAndTrim(ListItemsDelimiter);
            var excludeProperties = excludePropList == string.Empty
                ? []
                : excludePropList.SplitByAndTrim(ListItemsDelimiter);

            if (!includeActivities.Contains(currentActivity) || excludeActivities.Contains(currentActivity))
            {
                return new InspectionResult { HasErrors = false };
            }

            var arguments = activityModel.GetActivityAllLevelsArguments();

            foreach (var arg in arguments)
            {
                var includeArgumentValues = includePropList == WildcardActivity
                    ? [arg.DisplayName]
                    : includeProperties;

                // Output arguments are never checked, whatever the property lists say.
                if (arg.Direction == ArgumentDirection.Out ||
                    !includeArgumentValues.Contains(arg.DisplayName) ||
                    excludeProperties.Contains(arg.DisplayName))
                    continue;

                // A new analyzer is created for each argument, chosen by the expression language
                // read at the start of Inspect.
                var tokens = new ExpressionAnalyzerFactory().GetIExpressionAnalyzer(expressionLanguage)
                    .GetIdentifierAndLiteralList(arg.DefinedExpression);

                // All returns true for an empty sequence, so an argument whose expression yields
                // no tokens is also reported.
                if (tokens.All((FlatExpressionToken token) => token.Type == TokenType.Literal))
                {
                    // Only the activity's display name goes into the message, so an activity
                    // produces at most one error however many of its arguments are hardcoded.
                    return new InspectionResult
                    {
                        ErrorLevel = ruleInstance.ErrorLevel,
                        HasErrors = true,
                        RecommendationMessage = ruleInstance.RecommendationMessage,
                        Messages = [string.Format(Strings.ST_USG_005_ErrorFormat, activityModel.DisplayName)],
                    };
                }
            }

            return new InspectionResult { HasErrors = false };
        }
    }
}
