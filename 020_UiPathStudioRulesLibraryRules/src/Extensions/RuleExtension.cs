/*
 * Reads a rule's parameter as a typed value via Convert.ChangeType. It falls back to the given
 * default when the key is missing, the value is empty or conversion throws, and it traces failures
 * instead of propagating them.
 */
using System;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class RuleExtension
{
    public static T GetParameterValue<T>(this Rule ruleInstance, string key, T defaultValue)
        where T : IConvertible
    {
        if (ruleInstance.Parameters.TryGetValue(key, out var parameter))
        {
            var result = defaultValue;
            try
            {
                result = !string.IsNullOrEmpty(parameter.Value)
                    ? (T)Convert.ChangeType(parameter.Value, typeof(T))
                    : defaultValue;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            return result;
        }

        return defaultValue;
    }

    public static T GetParameterValue<T>(this Rule ruleInstance, string key, string defaultValue)
        where T : IConvertible
    {
        // The string default is converted first; if that fails, default(T) is returned and the
        // parameter is never read. For example, an int parameter holding "abc" with default "5"
        // yields 5.
        try
        {
            var result = (T)Convert.ChangeType(defaultValue, typeof(T));
            return ruleInstance.GetParameterValue(key, result);
        }
        catch (Exception e)
        {
            Trace.TraceError(e.ToString());
            return default;
        }
    }
}
