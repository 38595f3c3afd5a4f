/*
 * Rejects reserved names for items placed directly in the project root. The rule delegate reads
 * the name, location and root from a parameter dictionary and defers to the public static check,
 * which can also be called directly.
 */
using System;
using System.Collections.Generic;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.Validation
{
    public class RootBlackListFileNamesValidationRule : AsyncValidationRule
    {
        private static readonly HashSet<string> _blacklistNames = new HashSet<string>
        {
            "services"
        };

        /// <summary>
        /// All three arguments are dictionary keys, not the values themselves.
        /// </summary>
        public RootBlackListFileNamesValidationRule WithArguments(string propertyName, string location, string projectRoot)
        {
            _rule = (parameters) => IsNameAllowed(parameters, propertyName, location, projectRoot);
            return this;
        }

        public static ValidationResult CheckIsNameAllowed(string name, string location, string projectRoot)
        {
            // The match ignores case: "Services" at the root fails, while the same name in any
            // subfolder passes; a null name becomes empty and is allowed.
            if (location.IsPathEqual(projectRoot) && _blacklistNames.Contains(name?.ToLowerInvariant() ?? string.Empty))
            {
                return new ValidationResult(ValidationStatus.Invalid, string.Format(strings.Document_NameInvalid, name));
            }

            return new ValidationResult(ValidationStatus.Valid);
        }

        private static ValidationResult IsNameAllowed(Dictionary<string, object> parameters, string propertyName, string propertyLocation, string propertyRoot)
        {
            // If any of the three keys is missing, an internal error is returned instead of a
            // verdict.
            if (!(parameters.TryGetValue(propertyName, out var value) && parameters.TryGetValue(propertyLocation, out var location) && parameters.TryGetValue(propertyRoot, out var projectRoot)))
            {
                return ValidationResult.InternalErrorResult;
            }

            return CheckIsNameAllowed(value?.ToString() ?? string.Empty, (string)location, (string)projectRoot);
        }
    }
}
