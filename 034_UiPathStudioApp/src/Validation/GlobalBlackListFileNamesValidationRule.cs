/*
 * Rejects a fixed set of reserved document names. The static CheckIsNameAllowed can be called
 * directly, as FileNameValidationRules.CheckName does. WithArguments binds the same check to a
 * named entry of a parameters dictionary.
 */
using UiPath.Shared;

namespace UiPath.Studio.App.Validation
{
    public class GlobalBlackListFileNamesValidationRule : AsyncValidationRule
    {
        /// <summary>
        /// The HashSet uses the default ordinal, case-sensitive comparer, so "CodedWorkflow" is
        /// rejected but "codedworkflow" passes.
        /// </summary>
        private static readonly HashSet<string> _blacklistNames = new HashSet<string>
        {
            "CodedWorkflow",
            "Descriptors",
            "Coded Workflow",
            "CodedWorkflow.cs"
        };

        /// <summary>
        /// Sets the rule arguments.
        /// </summary>
        /// <param name="propertyName">The property name that should be compared against the blacklist.</param>
        public GlobalBlackListFileNamesValidationRule WithArguments(string propertyName)
        {
            // Returns this so the call can be chained onto construction.
            _rule = parameters => IsNameAllowed(parameters, propertyName);
            return this;
        }

        public static ValidationResult CheckIsNameAllowed(string name)
        {
            // A null or empty name counts as allowed; emptiness is left to other checks.
            if (name.IsNullOrEmpty())
            {
                return new ValidationResult(ValidationStatus.Valid, ValidationSeverity.Error);
            }

            if (_blacklistNames.Contains(name))
                return new ValidationResult(ValidationStatus.Invalid, string.Format(LocalizationResources.strings.Document_NameInvalid, name), ValidationSeverity.Error);

            return new ValidationResult(ValidationStatus.Valid, ValidationSeverity.Error);
        }

        private static ValidationResult IsNameAllowed(Dictionary<string, object> parameters, string propertyName)
        {
            if (!parameters.TryGetValue(propertyName, out var nameObject))
                return ValidationResult.InternalErrorResult;

            // A missing key is an internal error, but a null value passes through ToString as null
            // and is then allowed.
            return CheckIsNameAllowed(nameObject?.ToString()!);
        }
    }
}
