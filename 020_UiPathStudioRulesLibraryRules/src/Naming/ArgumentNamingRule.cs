/*
 * Builds the argument naming rule descriptor with three regex parameters, one each for In, Out and
 * In/Out arguments. Their defaults require a direction prefix, and the Inspect callback is handed
 * to the rule to apply them.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static partial class ArgumentNamingRule
    {
        private const string RuleId = "ST-NMG-002";

        private const string InRegexKey = "InRegex";
        /// <summary>
        /// Default In pattern: "in_", an optional "dt_", one or more letters, then optional
        /// trailing digits. "in_dt_Orders2" matches, but "in_Order2x" and "in_first_name" do not,
        /// because digits must end the name and no underscore may follow the prefix. The Out and
        /// In/Out defaults differ only in their prefix.
        /// </summary>
        private const string InDefaultRegex = "^in_(dt_)?([A-Z]|[a-z])+([0-9])*$";
        private const string OutRegexKey = "OutRegex";
        private const string OutDefaultRegex = "^out_(dt_)?([A-Z]|[a-z])+([0-9])*$";
        private const string IORegexKey = "InOutRegex";
        private const string IODefaultRegex = "^io_(dt_)?([A-Z]|[a-z])+([0-9])*$";

        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            var rule = new Rule<IWorkflowModel>(Strings.ST_NMG_002_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_NMG_002_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            rule.Parameters.Add(InRegexKey, new Parameter
            {
                Key = InRegexKey,
                LocalizedDisplayName = Strings.ST_NMG_002_InRegexParam,
                DefaultValue = InDefaultRegex
            });

            rule.Parameters.Add(OutRegexKey, new Parameter
            {
                Key = OutRegexKey,
                LocalizedDisplayName = Strings.ST_NMG_002_OutRegexParam,
                DefaultValue = OutDefaultRegex
            });

            rule.Parameters.Add(IORegexKey, new Parameter
            {
                Key = IORegexKey,
                LocalizedDisplayName = Strings.ST_NMG_002_InOutRegexParam,
                DefaultValue = IODefaultRegex
            });

            return rule;
        }
    }
}
