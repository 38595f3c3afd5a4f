/*
 * Produces an informational counter that reports how many activities a file holds, with separate
 * counts for if/else and switch activities. Get wraps Inspect in a Counter keyed by the rule id,
 * and the analyzer passes the file's activity models to Inspect. Inspect tallies them in one pass
 * and builds a single localized message. The result never marks errors; it only reports.
 */
#nullable disable
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Counters
{
    internal static class NumberOfActivitiesInFile
    {
        private const string RuleId = "ST-ANA-009";

        internal static Counter<IActivityModel> Get()
        {
            return new Counter<IActivityModel>(
                Strings.ST_ANA_009_Name,
                RuleId,
                Inspect
            );
        }

        /// <summary>
        /// The Counter instance argument is not read; the counts depend only on the activity
        /// collection.
        /// </summary>
        private static InspectionResult Inspect(
            IReadOnlyCollection<IActivityModel> activities,
            Counter ruleInstance)
        {
            int activityCount = 0;
            int ifCount = 0;
            int switchCount = 0;

            foreach (var activity in activities)
            {
                // The root and container nodes only hold other activities, so they are left out of
                // every count.
                if (activity.IsRootOrActivityContainer)
                {
                    continue;
                }

                // If/else and switch activities are counted in their own tally and also in the
                // total below. For example, 5 non-container activities of which 2 are if/else give
                // activityCount 5, ifCount 2 and switchCount 0.
                if (activity is IIfElseModel)
                {
                    ifCount++;
                }
                else if (activity is ISwitchModel)
                {
                    switchCount++;
                }

                activityCount++;
            }

            var message = new System.Text.StringBuilder(
                string.Format(Strings.ST_ANA_009_ErrorFormat_Activities, activityCount));
            // Each extra part is appended only when its count is non-zero. With the numbers above
            // the message is the activities text followed by ", " and the ifs text, with no
            // switches part.
            if (ifCount > 0)
            {
                message.Append(", ");
                message.Append(string.Format(Strings.ST_ANA_009_ErrorFormat_Ifs, ifCount));
            }
            if (switchCount > 0)
            {
                message.Append(", ");
                message.Append(string.Format(Strings.ST_ANA_009_ErrorFormat_Switches, switchCount));
            }

            // Info level with HasErrors false makes this a statistic rather than a violation.
            return new InspectionResult
            {
                ErrorLevel = TraceLevel.Info,
                HasErrors = false,
                Messages = new List<string>
                {
                    message.ToString()
                },
            };
        }
    }
}
