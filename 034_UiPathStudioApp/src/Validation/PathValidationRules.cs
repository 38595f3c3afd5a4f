/*
 * Validates a path held in a parameter dictionary, optionally also checking that it lies inside a
 * location value. WithArguments binds the property keys into the rule delegate; when the rule
 * runs, the path is read, expanded and passed through a ConcatCheck chain of empty,
 * invalid-character, length and fully-qualified checks, where an error stops the later checks. The
 * location variant runs the same chain and then the containment check.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.LocalizationResources;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.App.Validation
{
    public sealed class PathValidationRules : AsyncValidationRule
    {
        public const int MaxFilePathLength = 259;
        public const int MaxFolderPathLength = 246;

        public PathValidationRules WithArguments(string propertyName, string propertyDisplayName)
        {
            // Replaces any earlier rule on this instance, so the last WithArguments call wins; the
            // keys are looked up in the dictionary each time the rule runs.
            _rule = (parameters) =>
            {
                return CheckPath(parameters, propertyName, propertyDisplayName);
            };
            return this;
        }

        public PathValidationRules WithArguments(string pathPropertyName, string locationPropertyName, string propertyDisplayName)
        {
            _rule = (parameters) =>
            {
                return CheckPathAndLocation(parameters, pathPropertyName, locationPropertyName, propertyDisplayName);
            };
            return this;
        }

        private static ValidationResult CheckContainsInvalidCharacters(string path, string propertyDisplayName)
        {
            var invalidChars = path.GetInvalidPathCharacters();
            var result = !invalidChars.Any();

            // The message lists the offending characters joined with no separator and is built
            // even when the check passes.
            var errorMessage = string.Format(ExceptionMessages.ValidationError_InvalidCharacters, propertyDisplayName, string.Join(string.Empty, invalidChars));
            return new ValidationResult(result.ToValidationStatus(), errorMessage);
        }

        private static ValidationResult CheckIsEmpty(string path, string propertyDisplayName)
        {
            return new ValidationResult((!string.IsNullOrEmpty(path)).ToValidationStatus(), string.Format(ExceptionMessages.ValidationError_Required, propertyDisplayName));
        }

        private static ValidationResult CheckIsFullyQualified(string path, string propertyDisplayName)
        {
            return new ValidationResult(path.IsPathAbsolute().ToValidationStatus(), string.Format(ExceptionMessages.ValidationError_PathIsNotFullyQualified, propertyDisplayName));
        }

        private ValidationResult CheckPathAndLocation(Dictionary<string, object> parameters, string propertyName, string locationPropertyName, string propertyDisplayName)
        {
            // A missing path key, a non-string path or a missing location key yields the internal
            // error result instead of a validation message.
            if (parameters.TryGetValue(propertyName, out var pathValue) &&
                pathValue is string path &&
                parameters.TryGetValue(locationPropertyName, out var locationValue))
            {
                return CheckPath(parameters, propertyName, propertyDisplayName)
                    .ConcatCheck(() => CheckPathLocation(path.GetExpandedPath(), locationValue?.ToString(), propertyDisplayName));
            }

            return ValidationResult.InternalErrorResult;
        }

        private ValidationResult CheckPath(Dictionary<string, object> parameters, string propertyName, string propertyDisplayName)
        {
            if (!parameters.TryGetValue(propertyName, out var value))
            {
                return ValidationResult.InternalErrorResult;
            }

            if (value is not string path)
            {
                return ValidationResult.InternalErrorResult;
            }

            // Every later check sees the expanded path, not the raw value.
            path = path.GetExpandedPath();

            // Each step runs only while the result so far is not an error, so an empty path
            // reports only the required message; the fully-qualified check hangs off the length
            // result and is skipped when the length check fails.
            return ValidationResult.EmptyResult.ConcatCheck(() => CheckIsEmpty(path, propertyDisplayName))
                    .ConcatCheck(() => CheckContainsInvalidCharacters(path, propertyDisplayName))
                    .ConcatCheck(() => CheckPathLength(path, propertyDisplayName)
                        .ConcatCheck(() => CheckIsFullyQualified(path, propertyDisplayName)));
        }

        private static ValidationResult CheckPathLength(string path, string propertyDisplayName)
        {
            // Lengths up to 245 characters pass; 246 or more fails, with 246 shown in the message.
            return new ValidationResult((path?.Length < MaxFolderPathLength).ToValidationStatus(), string.Format(ExceptionMessages.ValidationError_MaximumLength, propertyDisplayName, MaxFolderPathLength));
        }

        private static ValidationResult CheckPathLocation(string filePath, string location, string propertyDisplayName)
        {
            // A null location means there is no containment rule, so the check always passes;
            // otherwise the expanded path must be non-empty and equal to or under the location.
            return new ValidationResult((location is null || (!string.IsNullOrEmpty(filePath) && location.IsPathEqualOrBaseOf(filePath))).ToValidationStatus(), string.Format(ExceptionMessages.ValidationError_PathOutsideRepositoryFolder, propertyDisplayName, location));
        }
    }
}
