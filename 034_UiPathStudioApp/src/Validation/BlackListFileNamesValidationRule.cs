/*
 * Rejects a fixed set of reserved document names for one named property value. WithArguments
 * chooses the property and stores the check in the inherited _rule delegate.
 */
using System.Collections.Generic;
using UiPath.Shared;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.Validation
{
    public class BlackListFileNamesValidationRule : AsyncValidationRule
    {
        private static readonly HashSet<string> _blacklistNames = new HashSet<string>
        {
            "CodedWorkflow",
            "Descriptors",
            "Coded Workflow",
            "CodedWorkflow.cs"
        };

        /// <summary>
        /// Configures the rule to validate the value of the given property.
        /// </summary>
        public BlackListFileNamesValidationRule WithArguments(string propertyName)
        {
            // The property name is captured in the closure, so calling WithArguments again
            // replaces the earlier check.
            _rule = parameters => IsNameAllowed(parameters, propertyName);
            return this;
        }

        private static ValidationResult IsNameAllowed(Dictionary<string, object> parameters, string propertyName)
        {
            // A missing key counts as an internal error, not as invalid user input.
            if (!parameters.TryGetValue(propertyName, out var projectName))
                return ValidationResult.InternalErrorResult;

            // Null or empty values pass, because this rule only looks for reserved names.
            if (string.IsNullOrEmpty(projectName?.ToString()))
                return new ValidationResult(ValidationStatus.Valid);

            // Matching is exact and case-sensitive on ToString(). For example, "Descriptors"
            // fails, while "descriptors" and "CodedWorkflow.xaml" pass.
            if (_blacklistNames.Contains(projectName.ToString()))
                return new ValidationResult(ValidationStatus.Invalid, string.Format(strings.Document_NameInvalid, projectName.ToString()));

            return new ValidationResult(ValidationStatus.Valid);
        }
    }
}
