/*
 * Copies an interface-typed rule parameter into a new concrete Parameter, carrying over key, regex
 * constraint, default, localized display name and current value.
 */
using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

public static class ParameterExtension
{
    public static Parameter Clone(this IParameter parameter)
    {
        return new()
        {
            Key = parameter.Key, ConstraintRegex = parameter.ConstraintRegex,
            DefaultValue = parameter.DefaultValue, LocalizedDisplayName = parameter.LocalizedDisplayName,
            Value = parameter.Value
        };
    }
}
