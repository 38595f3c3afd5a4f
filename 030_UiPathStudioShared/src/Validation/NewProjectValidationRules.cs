/*
 * Validates a new project name and its target folder. The name must be non-empty, must fit a
 * length limit that shrinks as the parent path grows, and must match an identifier pattern of word
 * runs joined by single _, . or - separators. The folder path must fit MaxProjectFolderPathLength
 * and must not already exist; the existence part is checked through the async validator.
 * CheckProjectName is public and static, so the name checks can run without an instance or a path.
 * CheckNewProject combines the name checks with the folder checks for the rule built by
 * WithArguments.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using UiPath.Studio.Shared.LocalizationResources;

namespace UiPath.Studio.Shared.Validation
{
    public class NewProjectValidationRules : NewFileSystemItemValidationBase
    {
        public const int MaxProjectFolderPathLength = 228;
        public const int MaxProjectNameLength = 100;

        /// <summary>
        /// Finds two or more separator characters in a row; it is used only to choose the error
        /// message.
        /// </summary>
        private static readonly Regex _doNotUseTogetherRegex = new Regex("[_.-]{2,}");
        /// <summary>
        /// Matches each character that is not a word character, whitespace or one of the three
        /// separators.
        /// </summary>
        private static readonly Regex _invalidCharsRegex = new Regex(@"[^\w\s_.-]");
        private static readonly string[] _invalidEndingChars = new[] { "_", ".", "-" };
        /// <summary>
        /// The only regex that decides validity: one or more word characters, optionally followed
        /// by groups that each start with a single separator.
        /// </summary>
        private static readonly Regex _nugetIdRegex = new Regex(@"^\w+([_.-]\w+)*$", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);

        public NewProjectValidationRules(IFileSystem fileSystem, IAsyncValidator asyncValidator) : base(fileSystem, asyncValidator)
        {
        }

        public NewProjectValidationRules WithArguments(string projectNameMember, string pathMember)
        {
            _rule = parameters => CheckNewProject(parameters, projectNameMember, pathMember);

            return this;
        }

        protected ValidationResult CheckProjectExists(string newPath)
        {
            var valid = !newPath.CheckDirectoryExists(_fileSystem);

            return new ValidationResult(valid.ToValidationStatus(),
                                        ExceptionMessages.ProjectAlreadyExists,
                                        ValidationSeverity.Error);
        }

        internal static ValidationResult CheckProjectNameIsNotValid(string projectName)
        {
            // Validity is decided on the StripWhitespaces result, while the regexes below read the
            // raw name only to pick a message.
            var valid = _nugetIdRegex.IsMatch(projectName.StripWhitespaces()).ToValidationStatus();
            var message = ExceptionMessages.ProjectNameInvalidCharacters;

            // Messages are tried from most to least specific: disallowed characters, then adjacent
            // separators, then a trailing separator, then the generic text. For example, .abc has
            // no bad characters, no adjacent separators and no bad ending, so it gets the generic
            // message.
            if (valid == ValidationStatus.Invalid)
            {
                // Distinct keeps the message short: a##b reports # once.
                var invalidCharactersString = string.Join(string.Empty,
                                             _invalidCharsRegex.Matches(projectName)
                                                               .Cast<Match>()
                                                               .Select(m => m.Value)
                                                               .Distinct());

                if (invalidCharactersString.Count() > 0)
                {
                    message = string.Format(ExceptionMessages.ProjectNameWithInvalidCharacters, invalidCharactersString);
                }
                else
                {
                    var doNotUseTogethersMatch = _doNotUseTogetherRegex.Match(projectName);

                    if (doNotUseTogethersMatch.Success)
                    {
                        // Only the first two characters of the match are quoted, so a..-b reports
                        // the two dots.
                        message = string.Format(ExceptionMessages.ProjectNameCharactersNotToUseTogether,
                            doNotUseTogethersMatch.Value[0], doNotUseTogethersMatch.Value[1]);
                    }
                    else
                    {
                        var invalidEnding = _invalidEndingChars.Where(x => projectName.EndsWith(x)).FirstOrDefault();

                        if (invalidEnding != null)
                        {
                            message = string.Format(ExceptionMessages.ProjectNameCharactersNotInEnding, invalidEnding);
                        }
                    }
                }
            }

            return new ValidationResult(valid, message, ValidationSeverity.Error);
        }

        private static ValidationResult CheckIsEmpty(string projectName)
        {
            var valid = !string.IsNullOrEmpty(projectName);

            return new ValidationResult(valid.ToValidationStatus(),
                                        ExceptionMessages.EmptyFileName,
                                        ValidationSeverity.Error);
        }

        protected static ValidationResult CheckProjectNameLength(string projectName, string path)
        {
            var maxProjectNameLength = MaxProjectNameLength;

            if (!string.IsNullOrEmpty(path))
            {
                // The limit is half of what remains under the folder limit. A 28-character path
                // gives (228 - 28) / 2 = 100, and a 128-character path gives 50. A path over 228
                // characters makes the limit negative, so every name fails.
                var remainingPathLength = (MaxProjectFolderPathLength - path.Length) / 2;
                maxProjectNameLength = Math.Min(MaxProjectNameLength, remainingPathLength);
            }

            var valid = projectName.Length <= maxProjectNameLength;

            return new ValidationResult(valid.ToValidationStatus(),
                                        string.Format(ExceptionMessages.ProjectNameIsTooLongError, maxProjectNameLength),
                                        ValidationSeverity.Error);
        }

        private ValidationResult CheckNewProject(Dictionary<string, object> parameters, string directoryNameMember, string pathMember)
        {
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckProjectName(parameters, directoryNameMember, pathMember))
                .ConcatCheck(() => CheckNewProjectPath(parameters, directoryNameMember, pathMember));
        }

        private ValidationResult CheckNewProjectPath(Dictionary<string, object> parameters, string directoryNameMember, string pathMember)
        {
            // The discarded out value is the folder name; name problems are already covered by
            // CheckProjectName.
            if (!TryGetFolderPath(parameters, directoryNameMember, pathMember, out var newDirectoryPath, out var _))
            {
                return ValidationResult.InternalErrorResult;
            }

            // The existence check uses the joined path computed above and runs through the async
            // validator.
            AddAsyncValidation(_asyncValidator, () => CheckProjectExists(newDirectoryPath));

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckPathTooLong(newDirectoryPath, MaxProjectFolderPathLength));
        }

        public static ValidationResult CheckProjectName(Dictionary<string, object> parameters, string directoryNameMember, string pathMember = null)
        {
            if (!TryGetMemberValue(parameters, directoryNameMember, out var directoryName))
            {
                return ValidationResult.InternalErrorResult;
            }

            string path = null;
            // The path member is optional, but if one is named it must be present. With no path
            // member, path stays null and the length limit stays at MaxProjectNameLength.
            if (!string.IsNullOrEmpty(pathMember) && !TryGetMemberValue(parameters, pathMember, out path))
            {
                return ValidationResult.InternalErrorResult;
            }

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(directoryName))
                .ConcatCheck(() => CheckProjectNameLength(directoryName, path))
                .ConcatCheck(() => CheckProjectNameIsNotValid(directoryName));
        }
    }
}
