/*
 * Reports ST-SEC-008 findings when an expression or variable default inside an activity reads a
 * SecureString variable declared farther up the tree than the VariableDepthUsage parameter allows.
 * Inspect reads the depth, with a default of 1, and Walkthrough then visits each activity once,
 * depth-first. For each activity, IsSecureStringUsedOutsideOfScope builds the allowed set from the
 * activity and its nearest ancestors and compares it with the SecureString variables used. State
 * machines also get a per-state check. Each flagged activity or state adds one ActivityMessage,
 * and any message turns the result into an error.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Security.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils;

namespace UiPath.Studio.RulesLibrary.Rules.Security
{
    /// <summary>
    /// ST-SEC-008 - Secure Strings usage should be restricted to the minimal application scope
    /// </summary>
    internal static class SecureStringVariablesUsageRule
    {
        private const string RuleId = "ST-SEC-008";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;
        private const int VariableDepthUsageDefaultValue = 1;

        /// <summary>
        /// The constraint regex limits the configured depth to 1, 2 or 3; Get adds a Clone to each
        /// rule instead of this shared static instance.
        /// </summary>
        private static readonly IParameter VariableDepthUsageParam = new Parameter
        {
            ConstraintRegex = "(1|2|3)",
            DefaultValue = VariableDepthUsageDefaultValue.ToString(),
            Key = "VariableDepthUsage",
            LocalizedDisplayName = Strings.ST_SEC_008_VariableDepthParam
        };

        internal static Rule<IWorkflowModel> Get()
        {
            var rule = new Rule<IWorkflowModel>(Strings.ST_SEC_008_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_SEC_008_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            rule.Parameters.Add(VariableDepthUsageParam.Key, VariableDepthUsageParam.Clone());

            return rule;
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var messageList = new List<InspectionMessage>();
            var visited = new HashSet<IActivityModel>();
            // VariableDepthUsageDefaultValue is passed as the fallback value for the depth.
            var variableDepthUsage = ruleInstance.GetParameterValue(VariableDepthUsageParam.Key, VariableDepthUsageDefaultValue);

            Walkthrough(workflowModel.Root, workflowModel.Project.ExpressionLanguage, visited, messageList, variableDepthUsage);

            // Any message marks the result as failed with the rule instance's configured error
            // level; otherwise only HasErrors = false is set.
            if (messageList.Count > 0)
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = messageList
                };

            return new InspectionResult { HasErrors = false };
        }

        private static void Walkthrough(IActivityModel activityModel, string expressionLanguage,
            HashSet<IActivityModel> visited,
            List<InspectionMessage> messageList,
            int variableDepthUsage)
        {
            if (activityModel == null || visited.Contains(activityModel))
                return;
            visited.Add(activityModel);

            // Each activity adds at most one message here, because the check returns at the first
            // out-of-scope use.
            if (IsSecureStringUsedOutsideOfScope(expressionLanguage, activityModel, variableDepthUsage))
            {
                var activityId = activityModel.GetActivityId();
                messageList.Add(CreateActivityMessage(activityId, activityModel.DisplayName));
            }

            // A state machine can add one further message per offending state, on top of any
            // message for the machine itself.
            if (activityModel is IStateMachineModel stateMachine)
            {
                InspectStateMachine(messageList, expressionLanguage, variableDepthUsage, stateMachine);
            }

            foreach (var child in activityModel.Children)
            {
                Walkthrough(child, expressionLanguage, visited, messageList, variableDepthUsage);
            }
        }

        private static bool IsSecureStringUsedOutsideOfScope(string expressionLanguage,
            IActivityModel activity, int variableDepthUsage)
        {
            // allSecureStringVars is every SecureString variable in the activity's context and is
            // used to recognise references; allowedSecureStringsVariables is the part the depth
            // setting permits.
            var allowedSecureStringsVariables = GetAllowedSecureStringsVariables(activity, activity.Parent, variableDepthUsage);
            var expressionsInScope = activity.GetExpressionsInScope();
            var allSecureStringVars = activity.GetActivityContextVariablesOfSecureStringType();

            foreach (var expression in expressionsInScope)
            {
                if (CheckUsageOutsideOfScope(expressionLanguage, allSecureStringVars, expression,
                        allowedSecureStringsVariables))
                {
                    return true;
                }
            }

            // After the in-scope expressions, the variables declared on the activity itself are
            // checked the same way through their expressions and defaults.
            return AreVariablesUsedOutsideOfScope(activity, allSecureStringVars, expressionLanguage,
                allowedSecureStringsVariables);
        }

        /// <summary>
        /// Starts with the container's own SecureString variables and adds those of up to
        /// variableDepthUsage ancestors. With depth 1, activity A under P under G gets A's and P's
        /// variables, and then the counter reaches 0. A use in A of a variable from G is therefore
        /// out of scope, while depth 2 would add G too. Reaching a null Parent ends the loop early.
        /// </summary>
        private static List<IVariableModel> GetAllowedSecureStringsVariables(IVariableContainer container, IActivityModel parentActivity, int variableDepthUsage)
        {
            var allowedSecureStringsVariables = container.GetActivityVariablesOfSecureStringType();
            for (; variableDepthUsage > 0 && parentActivity is not null; variableDepthUsage--, parentActivity = parentActivity.Parent)
            {
                allowedSecureStringsVariables.AddRange(parentActivity.GetActivityVariablesOfSecureStringType());
            }

            return allowedSecureStringsVariables;
        }

        private static bool AreVariablesUsedOutsideOfScope(IVariableContainer container,
            IEnumerable<IVariableModel> allSecureStringVars, string expressionLanguage,
            List<IVariableModel> allowedSecureStringVariables)
        {
            foreach (var variable in container.Variables)
            {
                if (CheckUsageOutsideOfScope(expressionLanguage, allSecureStringVars, variable,
                        allowedSecureStringVariables))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A variable is collected if it appears in either the defined expression or the default
        /// value, and the HashSet merges the two. A single used variable missing from the allowed
        /// list is enough to return true.
        /// </summary>
        private static bool CheckUsageOutsideOfScope(string expressionLanguage,
            IEnumerable<IVariableModel> allSecureStringVars, IExpressionModel expression,
            IEnumerable<IVariableModel> allowedSecureStringVariables)
        {
            var secureStringVariablesUsed = new HashSet<IVariableModel>();
            secureStringVariablesUsed.UnionWith(GetSecureStringVariablesUsed(allSecureStringVars,
                expression.DefinedExpression, expressionLanguage));
            secureStringVariablesUsed.UnionWith(GetSecureStringVariablesUsed(allSecureStringVars,
                expression.DefaultValue, expressionLanguage));
            return secureStringVariablesUsed.Any(v => !allowedSecureStringVariables.Contains(v));
        }

        private static List<IVariableModel> GetSecureStringVariablesUsed(IEnumerable<IVariableModel> allSecureStringVars,
            string expression, string expressionLanguage)
        {
            // Only variables from allSecureStringVars are searched for, so non-secure variables
            // never affect the result.
            return ExpressionsUtils.VariablesUsedByExpression(expression, expressionLanguage, allSecureStringVars);
        }

        private static ActivityMessage CreateActivityMessage(string activityId, string activityDisplayName)
        {
            return new ActivityMessage
            {
                Message = string.Format(Strings.ST_SEC_008_ErrorFormat, activityDisplayName),
                ActivityId = activityId,
                ActivityDisplayName = activityDisplayName
            };
        }

        /// <summary>
        /// The message pairs the state machine's id with the state's display name, so each flagged
        /// state is reported against its machine.
        /// </summary>
        private static void InspectStateMachine(List<InspectionMessage> messageList, string expressionLanguage, int variableDepthUsage, IStateMachineModel stateMachine)
        {
            foreach (var state in stateMachine.States)
            {
                if (IsStateSecureStringUsedOutsideOfScope(stateMachine, state, expressionLanguage, variableDepthUsage))
                {
                    messageList.Add(CreateActivityMessage(stateMachine.GetActivityId(), state.DisplayName));
                }
            }
        }

        /// <summary>
        /// The state machine is the first ancestor counted, so depth 1 allows the state's own
        /// SecureString variables and those of the machine. Only the variables declared on the
        /// state are checked, not other expressions.
        /// </summary>
        private static bool IsStateSecureStringUsedOutsideOfScope(IActivityModel parentActivity, IStateModel state,
            string expressionLanguage, int variableDepthUsage)
        {
            var allowedSecureStringsVariables = GetAllowedSecureStringsVariables(state, parentActivity, variableDepthUsage);
            var allSecureStringVars = state.GetActivityContextVariablesOfSecureStringType();

            return AreVariablesUsedOutsideOfScope(state, allSecureStringVars, expressionLanguage,
                allowedSecureStringsVariables);
        }
    }
}
