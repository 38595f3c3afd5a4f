/*
 * Reports ST-SEC-009 findings by walking an activity tree depth-first and flagging
 * non-SecureString variables and arguments whose expression or default value reads a SecureString
 * variable or argument. Get builds the rule with an Excluded parameter of activity type-name
 * prefixes. Walkthrough skips the checks for an activity whose type matches one of those prefixes,
 * but it still descends into that activity's children. The visited and accountedFor sets are
 * shared across the whole walk. As a result, each activity is inspected once, and a non-secure
 * variable that was already reported is dropped from the candidates of later activities.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Security.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils;
using UiPath.Studio.Shared;

namespace UiPath.Studio.RulesLibrary.Rules.Security;

/// <summary>
/// ST-SEC-009 - SecureString should not be converted to String
/// </summary>
internal static partial class SecureStringToStringRule
{
    /// <summary>
    /// Excluded is the key under which Get registers the exclusion parameter; Walkthrough compares
    /// activity type names against the resulting list by prefix.
    /// </summary>
    private const string
        RuleId = "ST-SEC-009",
        ExcludedParameterKey = "Excluded";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

    internal static Rule<IWorkflowModel> Get()
    {
        var rule = new Rule<IWorkflowModel>(Strings.ST_SEC_009_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_SEC_009_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };

        // The parameter is stored under the same key it carries, so a lookup by
        // ExcludedParameterKey finds it.
        rule.Parameters.Add(ExcludedParameterKey, new Parameter
        {
            Key = ExcludedParameterKey,
            LocalizedDisplayName = Strings.ST_SEC_009_ParamExcluded,
            DefaultValue = string.Empty
        });

        return rule;
    }

    /// <summary>
    /// Recursive depth-first visit: messageList and accountedFor accumulate across the whole tree,
    /// and visited stops a node reached twice through Children from being inspected again.
    /// </summary>
    private static void Walkthrough(IActivityModel activityModel, string expressionLanguage,
        HashSet<IActivityModel> visited,
        HashSet<IVariableModel> accountedFor, List<InspectionMessage> messageList, List<string> excludedActivitiesList)
    {
        if (activityModel == null)
            return;
        if (visited.Contains(activityModel))
            return;
        visited.Add(activityModel);

        // Only the part of Type before the first comma is compared, so "Ns.Act, Lib" becomes
        // "Ns.Act". An excluded entry "Ns" matches it because the test is StartsWith, not
        // equality.
        var activityTypeName = activityModel.Type?.SubstringBefore(',').Trim();
        var isExcluded = activityTypeName != null && excludedActivitiesList.Any(name => activityTypeName.StartsWith(name));

        // An excluded activity produces no messages and adds nothing to accountedFor, but the loop
        // at the end still walks its children.
        if (!isExcluded)
        {
            //in this activity
            //secure strings are any secure string argument or variable converted to string
            var secureStrings = GetSecureStrings(activityModel);
            //unsecured strings are any other argument or a variable that is used in any of the expressions, which is not a secure string - except those that are already accounted for
            var nonSecureStrings = GetNonSecureStringsExceptAccountedFor(activityModel, accountedFor);

            //find used unsecured strings in any relevant argument/s
            var secureStringsDetections = GetSecureStringsDetections(activityModel, expressionLanguage, nonSecureStrings,
                secureStrings);

            //add any detections in state machines too (not accounted for already)
            if (activityModel is IStateMachineModel stateMachine)
            {
                // States are checked against accountedFor as it stood before this activity's
                // detections are recorded below, and their results are appended without removing
                // duplicates.
                secureStringsDetections.AddRange(GetStateMachineDetections(stateMachine, expressionLanguage, accountedFor));
            }

            foreach (var detection in secureStringsDetections)
            {
                messageList.Add(new ActivityMessage
                {
                    Message = string.Format(Strings.ST_SEC_009_ErrorFormat, activityModel.DisplayName, detection.DisplayName),
                    ActivityId = activityModel.Id,
                    ActivityDisplayName = activityModel.DisplayName
                });
                // Recording the detection removes it from GetNonSecureStringsExceptAccountedFor
                // results for later activities; argument matches in GetSecureStringsDetections are
                // not filtered by this set.
                accountedFor.Add(detection);
            }
        }

        foreach (var child in activityModel.Children)
        {
            Walkthrough(child, expressionLanguage, visited, accountedFor, messageList, excludedActivitiesList);
        }
    }

    /// <summary>
    /// Gets those <see cref="nonSecureStrings"/> which use any of the <see cref="secureStrings"/>
    /// </summary>
    private static List<IVariableModel> GetSecureStringsDetections(IActivityModel activityModel, string expressionLanguage,
        List<IVariableModel> nonSecureStrings, List<IVariableModel> secureStrings)
    {
        // Candidate variables are checked first, then the activity's own In arguments that are not
        // SecureString-typed; Union keeps a single copy of an item found by both.
        var variableMatches = VerifyNonSecureStrings(expressionLanguage, nonSecureStrings, secureStrings);

        var workflowArgsVerifiedAndDirection =
            activityModel.GetActivityArgumentsExceptForSecureStringType(ArgumentDirection.In);
        // The cast selects the IArgumentModel overload of VerifyNonSecureStrings.
        var argumentMatches = VerifyNonSecureStrings(expressionLanguage, (IReadOnlyCollection<IArgumentModel>)workflowArgsVerifiedAndDirection, secureStrings);

        return variableMatches.Union(argumentMatches).ToList();
    }

    private static List<IVariableModel> GetNonSecureStringsExceptAccountedFor(IActivityModel activityModel,
        HashSet<IVariableModel> accountedFor)
    {
        // used to check for variables in this activity
        var activityContextsVerifiedAndNotSecure =
            activityModel.GetActivityContextVariablesExceptForSecureStringType();

        var workflowArgsVerifiedAndNotSecure =
            activityModel.GetWorkflowArgumentsExceptForSecureStringType();

        // Except runs after Union, so a variable reported earlier is removed whether it came from
        // context variables or workflow arguments.
        return activityContextsVerifiedAndNotSecure.Union(workflowArgsVerifiedAndNotSecure).Except(accountedFor).ToList();
    }

    private static List<IVariableModel> GetSecureStrings(IActivityModel activityModel)
    {
        var activityContextsVerifiedAndSecure = activityModel.GetActivityContextVariablesOfSecureStringType();

        var workflowArgsVerifiedAndSecure = activityModel.GetWorkflowArgumentsOfSecureStringType();

        // These are the sources: a candidate is a detection if its expression mentions any of
        // them.
        return activityContextsVerifiedAndSecure
            .Union(workflowArgsVerifiedAndSecure)
            .ToList();
    }

    private static HashSet<IArgumentModel> VerifyNonSecureStrings(string expressionLanguage,
        IReadOnlyCollection<IArgumentModel> arguments, List<IVariableModel> secureStrings)
    {
        var foundUnsecureStrings = new HashSet<IArgumentModel>();

        // A null or empty list on either side returns the empty set at once, since nothing can
        // match.
        if (arguments is not { Count: > 0 } ||
            secureStrings is not { Count: > 0 })
        {
            return foundUnsecureStrings;
        }

        foreach (var argument in arguments)
        {
            // An argument counts if either its bound expression or its default value refers to any
            // secure variable; the HashSet keeps each argument once.
            if (argument.DefinedExpression.IsExpressionUsingAnyVariables(expressionLanguage, secureStrings) ||
                argument.DefaultValue.IsExpressionUsingAnyVariables(expressionLanguage, secureStrings))
            {
                foundUnsecureStrings.Add(argument);
            }
        }

        return foundUnsecureStrings;
    }

    /// <summary>
    /// This applies the same test as the argument overload to variable candidates.
    /// </summary>
    private static HashSet<IVariableModel> VerifyNonSecureStrings(string expressionLanguage,
        List<IVariableModel> nonSecureStrings, List<IVariableModel> secureStrings)
    {
        var foundUnsecureStrings = new HashSet<IVariableModel>();

        if (nonSecureStrings is not { Count: > 0 } ||
            secureStrings is not { Count: > 0 })
        {
            return foundUnsecureStrings;
        }

        foreach (var variable in nonSecureStrings)
        {
            if (variable.DefinedExpression.IsExpressionUsingAnyVariables(expressionLanguage, secureStrings) ||
                variable.DefaultValue.IsExpressionUsingAnyVariables(expressionLanguage, secureStrings))
            {
                foundUnsecureStrings.Add(variable);
            }
        }

        return foundUnsecureStrings;
    }

    /// <summary>
    /// Each state is checked only within its own context: its SecureString context variables are
    /// the sources, and its other context variables, minus accountedFor, are the candidates.
    /// </summary>
    private static IEnumerable<IVariableModel> GetStateMachineDetections(IStateMachineModel stateMachine, string expressionLanguage, HashSet<IVariableModel> accountedFor)
    {
        var output = new List<IVariableModel>();
        foreach (var state in stateMachine.States)
        {
            var secureStrings = state.GetActivityContextVariablesOfSecureStringType();
            var nonSecureStrings = state.GetActivityContextVariablesExceptForSecureStringType().Except(accountedFor).ToList();
            var detections = VerifyNonSecureStrings(expressionLanguage, nonSecureStrings, secureStrings);
            output.AddRange(detections);
        }
        return output;
    }
}
