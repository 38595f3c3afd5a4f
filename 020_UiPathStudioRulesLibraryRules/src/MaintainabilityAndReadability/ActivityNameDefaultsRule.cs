/*
 * Flags a single activity whose display name still equals the default name of its type. Get builds
 * the rule around Inspect. Inspect skips sequences, asks GetDefaultActivityName for the type's
 * default name and compares it with the activity's DisplayName. A match yields a result with one
 * message naming that activity. An unresolvable type or a missing default produces no error.
 */
using System.ComponentModel;
using System.Diagnostics;
using Humanizer;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability
{
    internal static class ActivityNameDefaultsRule
    {
        const string RuleId = "ST-MRD-002";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IActivityModel> Get()
        {
            return new Rule<IActivityModel>(LocalizationResources.Strings.ST_MRD_002_Name, RuleId, Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_MRD_002_RecommendationMessage,
                DefaultErrorLevel = DefaultErrorLevel,
            };
        }


        private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
        {
            // Sequences are exempt, so a Sequence that keeps its default name never produces a
            // message.
            if (ShouldSkipActivity(activityModel))
            {
                return new InspectionResult
                {
                    HasErrors = false
                };
            }
            var activityDefaultName = GetDefaultActivityName(activityModel.Type);
            // The comparison is case-sensitive under the current culture: "Log Message" matches
            // "Log Message" but not "log message". A null or empty default never matches, so
            // activities whose type cannot be resolved always pass.
            if (!string.IsNullOrEmpty(activityDefaultName) &&
                activityDefaultName.Equals(activityModel.DisplayName, StringComparison.CurrentCulture))
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = new List<InspectionMessage>
                    {
                        new ActivityMessage
                        {
                            Message = string.Format(LocalizationResources.Strings.ST_MRD_002_ErrorFormat, activityModel.DisplayName),
                            ActivityId = activityModel.GetActivityId(),
                            ActivityDisplayName = activityModel.DisplayName
                        }
                    }
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static string? GetDefaultActivityName(string activityTypeAsString)
        {
            try
            {
                // Type.GetType returns null for a name it cannot resolve. The null-forgiving
                // dereference below then throws, and the catch turns that into null, which Inspect
                // treats as having no default.
                var activityType = Type.GetType(activityTypeAsString);
                
                // For a generic type the DisplayNameAttribute is looked up on the open generic
                // definition rather than on the constructed type.
                var displayNameAttr = activityType!.IsGenericType
                    ? TypeDescriptor.GetAttributes(activityType.GetGenericTypeDefinition())
                                    .OfType<DisplayNameAttribute>()
                                    .FirstOrDefault()
                    : TypeDescriptor.GetAttributes(activityType)
                                    .OfType<DisplayNameAttribute>()
                                    .FirstOrDefault();

                // Without a DisplayNameAttribute, the default is the type name humanized to title
                // case: a type named LogMessage gives "Log Message".
                return displayNameAttr?.DisplayName ?? activityType.Name.Humanize(LetterCasing.Title);
            }
            
            catch
            {
                return null;
            }
        }

        private static bool ShouldSkipActivity(IActivityModel activityModel)
        {
            return activityModel.IsSequence();
        }

    }
}
