/*
 * Validates a path held in one named property. WithArguments binds the property name, and the rule
 * then reads the value from the dictionary it receives. It chains checks for emptiness, invalid
 * characters, length and full qualification through ConcatCheck, so an Invalid Error from an
 * earlier check stops the later ones.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.Validation
{
    public class PathValidationRules : AsyncValidationRule
    {
        public const int MaxFilePathLength = 259;
        public const int MaxFolderPathLength = 246;

        public PathValidationRules WithArguments(string propertyName)
        {
            // Replaces the rule delegate and returns the same instance, so the call can be chained
            // right after construction.
            _rule = parameters => CheckPath(parameters, propertyName);
            return this;
        }

        private static ValidationResult CheckContainsInvalidCharacters(string path)
        {
            var invalidPathCharacters = path.GetInvalidPathCharacters().ToList();
            var isValidStatus = (!invalidPathCharacters.Any()).ToValidationStatus();
            // The message lists the offending characters joined without separators. It is attached
            // even when the status is Valid.
            var labelText = string.Format(LocalizationResources.ExceptionMessages.PathWithInvalidCharacters, string.Join(string.Empty, invalidPathCharacters));
            return new ValidationResult(isValidStatus, labelText);
        }

        private static ValidationResult CheckIsEmpty(string path)
        {
            var isValidStatus = (!string.IsNullOrEmpty(path)).ToValidationStatus();
            return new ValidationResult(isValidStatus, LocalizationResources.ExceptionMessages.EmptyPath);
        }

        private static ValidationResult CheckIsFullyQualified(string path)
        {
            var isValidStatus = path.IsPathAbsolute().ToValidationStatus();
            return new ValidationResult(isValidStatus, LocalizationResources.ExceptionMessages.PathIsNotFullyQualified);
        }

        private ValidationResult CheckPath(Dictionary<string, object> parameters, string pathMember)
        {
            // A missing entry, or a value that is not a string (null included), gives
            // InternalErrorResult.
            if (!parameters.TryGetValue(pathMember, out var pathObj))
            {
                return ValidationResult.InternalErrorResult;
            }

            if (!(pathObj is string path))
            {
                return ValidationResult.InternalErrorResult;
            }

            // CheckIsFullyQualified is chained onto the length result rather than the main chain.
            // It therefore runs only when the length check is not an Invalid Error, and the
            // combined result of the two then joins the outer chain.
            return ValidationResult.EmptyResult
                    .ConcatCheck(() => CheckIsEmpty(path))
                    .ConcatCheck(() => CheckContainsInvalidCharacters(path))
                    .ConcatCheck(() => CheckPathLength(path)
                                .ConcatCheck(() => CheckIsFullyQualified(path)));
        }

        private static ValidationResult CheckPathLength(string path)
        {
            // The length must be strictly below MaxFolderPathLength: 245 characters pass and 246
            // fail. A null path would give Unset rather than Invalid.
            var isValidStatus = (path?.Length < MaxFolderPathLength).ToValidationStatus();

            return new ValidationResult(isValidStatus, string.Format(LocalizationResources.ExceptionMessages.PathIsTooLongError, MaxFolderPathLength));
        }
    }
}
