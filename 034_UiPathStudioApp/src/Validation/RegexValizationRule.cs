/*
 * Checks that a property holds a usable regular expression, but only when a second boolean
 * property says regex mode is on; both keys must be present in the parameter dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.Validation
{
    public sealed class RegexValizationRule : AsyncValidationRule
    {
        public RegexValizationRule WithArguments(string propertyName, string shouldUseRegexPropertyName)
        {
            _rule = (parameters) => IsValidRegex(parameters, propertyName, shouldUseRegexPropertyName);
            return this;
        }

        private static ValidationResult IsValidRegex(Dictionary<string, object> parameters, string propertyName, string shouldUseRegexPropertyName)
        {
            if (!parameters.TryGetValue(propertyName, out var valueOfObj))
            {
                return ValidationResult.InternalErrorResult;
            }

            if (!parameters.TryGetValue(shouldUseRegexPropertyName, out var useRegex))
            {
                return ValidationResult.InternalErrorResult;
            }

            var value = valueOfObj?.ToString();
            // With regex mode off, any value, even an empty one, is valid.
            if (!(bool)useRegex)
            {
                return new ValidationResult(ValidationStatus.Valid);
            }

            // In regex mode a null, empty or whitespace-only pattern counts as bad.
            if (string.IsNullOrWhiteSpace(value))
            {
                return new ValidationResult(ValidationStatus.Invalid, strings.ValidatorBadRegex);
            }

            try
            {
                // Matching against an empty string serves only as a parse test: a malformed
                // pattern such as "a(" throws ArgumentException and is reported as invalid.
                _ = Regex.Match(string.Empty, value);
            }
            catch (ArgumentException)
            {
                return new ValidationResult(ValidationStatus.Invalid, strings.ValidatorBadRegex);
            }

            return new ValidationResult(ValidationStatus.Valid);
        }
    }
}
