/*
 * Builds file-name validation rules and reusable checks. Each rule reads one entry from a
 * parameters dictionary keyed by property name and reports InternalErrorResult when that entry is
 * missing or is not a string. The checks run in a fixed order through ConcatCheck: emptiness,
 * invalid characters, then either an on-disk existence test (GetRules) or the two blacklist rules
 * (CheckName). Every message names the property by its display name.
 */
using System.IO;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.App.Validation
{
    public static class FileNameValidationRules
    {
        public static ValidationRule GetRules(string propertyName, string propertyDisplayName)
        {
            // The lambda captures propertyName and propertyDisplayName, so each call gives a rule
            // bound to one field.
            return new ValidationRule(parameters => CheckFileName(parameters, propertyName, propertyDisplayName));
        }

        public static ValidationRule GetExtensionCheckerRule(string fileNameMember)
        {
            return new ValidationRule(parameters =>
            {
                if (!parameters.TryGetValue(fileNameMember, out var fileNameObject) || fileNameObject is not string fileName)
                    return ValidationResult.InternalErrorResult;

                // Path.GetExtension returns an empty string when there is no dot or the name ends
                // with one. "report" and "report." both fail here, while "report.txt" gives ".txt"
                // and passes. A blank name fails before the extension is looked at.
                if (string.IsNullOrWhiteSpace(fileName) || Path.GetExtension(fileName).Length < 1)
                    return new ValidationResult(ValidationStatus.Invalid, LocalizationResources.ExceptionMessages.FileNameMustHaveExtension, ValidationSeverity.Error);

                return new ValidationResult(ValidationStatus.Valid, ValidationSeverity.Error);
            });
        }

        private static ValidationResult CheckFileName(Dictionary<string, object> parameters, string propertyName, string propertyDisplayName)
        {
            if (!parameters.TryGetValue(propertyName, out var fileNameObject) || fileNameObject is not string fileName)
                return ValidationResult.InternalErrorResult;

            // Location is optional: a missing key or a null value becomes an empty string.
            // Path.Combine("", name) then returns the bare name, so the existence test is resolved
            // against the process's working directory.
            var location = parameters.ContainsKey("Location") ? parameters["Location"]?.ToString() ?? string.Empty : string.Empty;

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(fileName, propertyDisplayName))
                .ConcatCheck(() => CheckContainsInvalidCharacters(fileName, propertyDisplayName))
                .ConcatCheck(() => CheckFileDoesNotAlreadyExist(location, fileName, propertyDisplayName));
        }

        /// <summary>
        /// Differs from CheckFileName in not touching the disk: the existence test is replaced by
        /// the global and project-root blacklist checks, and the root check uses location and
        /// projectRoot.
        /// </summary>
        public static ValidationResult CheckName(string fileName, string propertyDisplayName, string location, string projectRoot)
        {
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(fileName, propertyDisplayName))
                .ConcatCheck(() => CheckContainsInvalidCharacters(fileName, propertyDisplayName))
                .ConcatCheck(() => GlobalBlackListFileNamesValidationRule.CheckIsNameAllowed(fileName))
                .ConcatCheck(() => RootBlackListFileNamesValidationRule.CheckIsNameAllowed(fileName, location, projectRoot));
        }
        
        public static ValidationResult CheckIsEmpty(string fileName, string propertyDisplayName)
        {
            // The message is always formatted. The status alone says whether it applies: null or
            // "" is invalid, and any other string is valid.
            return new ValidationResult(
                (!string.IsNullOrEmpty(fileName)).ToValidationStatus(),
                string.Format(LocalizationResources.ExceptionMessages.ValidationError_Required, propertyDisplayName),
                ValidationSeverity.Error);
        }

        public static ValidationResult CheckContainsInvalidCharacters(string fileName, string propertyDisplayName)
        {
            // The offending characters are joined without separators into the message, so the user
            // sees exactly which ones to remove.
            var invalidChars = fileName.GetInvalidFileNameCharacters();
            var isValid = !invalidChars.Any();
            var errorMessage = string.Format(LocalizationResources.ExceptionMessages.ValidationError_InvalidCharacters, propertyDisplayName, string.Join(string.Empty, invalidChars));
            return new ValidationResult(isValid.ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }

        private static ValidationResult CheckFileDoesNotAlreadyExist(string location, string fileName, string propertyDisplayName)
        {
            // An empty name skips the disk lookup and gives EmptyResult, not an explicit valid
            // result.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(Path.Combine(location, fileName)))
                return new ValidationResult(ValidationStatus.Invalid, string.Format(LocalizationResources.ExceptionMessages.FileAlreadyExists_ValidationError, propertyDisplayName), ValidationSeverity.Error);

            return ValidationResult.EmptyResult;
        }
    }
}
