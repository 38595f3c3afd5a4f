/*
 * Builds a validation rule that looks up a file name in the property dictionary by member name. It
 * checks that the name is not empty and that GetInvalidFileNameCharacters finds nothing in it, and
 * it chains the two checks with ConcatCheck onto an empty result.
 */
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Shared.LocalizationResources;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.Validation
{
    public static class FileNameValidationRules
    {
        public static ValidationRule GetRules(string fileNameMember)
        {
            return new ValidationRule(parameters => CheckFileName(parameters, fileNameMember));
        }

        private static ValidationResult CheckFileName(Dictionary<string, object> parameters, string fileNameMember)
        {
            if (!parameters.TryGetValue(fileNameMember, out var fileNameObject))
                return ValidationResult.InternalErrorResult;

            // A missing key, a non-string value and a null value all give InternalErrorResult, so
            // the checks below never see null.
            if (!(fileNameObject is string fileName))
            {
                return ValidationResult.InternalErrorResult;
            }

            var result = 
                ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(fileName))
                .ConcatCheck(() => CheckContainsInvalidCharacters(fileName));
            return result;
        }

        private static ValidationResult CheckIsEmpty(string fileName)
        {
            var isValid = !string.IsNullOrEmpty(fileName);
            return new ValidationResult(isValid.ToValidationStatus(), ExceptionMessages.EmptyFileName, ValidationSeverity.Error);
        }

        private static ValidationResult CheckContainsInvalidCharacters(string fileName)
        {
            var errorChars = fileName.GetInvalidFileNameCharacters();

            var isValid = errorChars.Count() == 0;
            // The message is built even when the name is valid. The offending characters are
            // joined without separators, so if '<' and '>' are found the message shows "<>".
            var errorMessage = string.Format(ExceptionMessages.FileNameWithInvalidCharacters, string.Join(string.Empty, errorChars));
            return new ValidationResult(isValid.ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }
    }
}
