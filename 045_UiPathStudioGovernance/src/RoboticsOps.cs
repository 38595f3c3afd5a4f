using Newtonsoft.Json.Linq;
using UiPath.Studio.Governance.Models;
using UiPath.Studio.Governance.RoboticsOps.Model;

namespace UiPath.Studio.Governance.RoboticsOps.Model
{
    /// <summary>
    /// A policy as the policy server sends it: its settings by key, in Data.
    /// </summary>
    public sealed class RoboticsOpsResponse
    {
        public object Data { get; set; }
    }
}

namespace UiPath.Studio.Governance.RoboticsOps.Services
{
    /// <summary>
    /// Turns the settings of a policy response into a category's configuration, and back.
    /// </summary>
    public interface IRuleProcessor
    {
        T ProcessRules<T>(RoboticsOpsResponse response) where T : GovernanceCategoryConfig;

        JObject ProcessCategoryConfig<T>(T config) where T : GovernanceCategoryConfig;
    }

    public static class RulesProcessorUtils
    {
        public static void MergeValueIn(JObject responseData, string key, object value)
        {
            responseData[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        /// <summary>A missing or unreadable setting allows no edits.</summary>
        public static bool EvaluateAllowEdit(JToken rule) => EvalutateNullableBoolRule(rule) ?? false;

        public static bool? EvalutateNullableBoolRule(JToken rule) =>
            rule == null || rule.Type == JTokenType.Null ? null
            : bool.TryParse(rule.ToString(), out var value) ? value : null;
    }
}
