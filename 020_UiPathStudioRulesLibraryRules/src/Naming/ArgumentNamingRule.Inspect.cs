/*
 * Checks the display name of each workflow argument against a regex chosen by its direction. The
 * rule's configured pattern is used when present, otherwise a built-in default, and one message is
 * reported per mismatch.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static partial class ArgumentNamingRule
    {
        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var messages = new List<InspectionMessage>();
            foreach (var argument in workflowModel.Arguments)
            {
                // Any direction other than In or Out, which means InOut, uses the IO pattern.
                var (key, defaultRegex) = argument.Direction switch
                {
                    ArgumentDirection.In => (InRegexKey, InDefaultRegex),
                    ArgumentDirection.Out => (OutRegexKey, OutDefaultRegex),
                    _ => (IORegexKey, IODefaultRegex)
                };
                // A missing or empty setting falls back to the default, so a blank setting cannot
                // turn into an empty pattern that matches every name.
                var regex = ruleInstance.Parameters.TryGetValue(key, out var parameter) && !string.IsNullOrEmpty(parameter.Value)
                    ? parameter.Value
                    : defaultRegex;
                // IsMatch finds a match anywhere unless the pattern is anchored. "^in_" requires
                // the prefix, while "in_" accepts it anywhere in the name. An invalid configured
                // pattern throws ArgumentException.
                if (!Regex.IsMatch(argument.DisplayName, regex))
                {
                    messages.Add(new WorkflowMessage
                    {
                        Message = string.Format(Strings.ST_NMG_002_ErrorFormat, argument.DisplayName, regex),
                        DisplayName = workflowModel.DisplayName,
                        SourceMember = argument
                    });
                }
            }

            // Each message carries the workflow's name and the offending argument as its source.
            return Helpers.ComputeInspectionResult(ruleInstance, messages);
        }
    }
}
