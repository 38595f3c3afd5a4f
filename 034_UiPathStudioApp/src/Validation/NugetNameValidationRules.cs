/*
 * Holds static checks that a name is a valid NuGet package id: not empty, at most 100 characters,
 * and made of word characters (which include '_') with single '.' or '-' between them.
 * CheckNameHasInvalidCharacters decides validity with one regular expression. On failure, it
 * searches the other patterns only to pick a message: first disallowed characters, then adjacent
 * separators, then a trailing separator. GetNameValidationErrors chains all three checks.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UiPath.Studio.App.LocalizationResources;
using UiPath.Studio.App.Validation;
using UiPath.Studio.Shared;

namespace UiPath.Studio.App.Validation
{
    /// <summary>
    /// These rules come straight from Nuget's Package manager
    /// The Full list and the complete code can be found here:
    /// https://github.com/NuGet/NuGet.Client/blob/dev/src/NuGet.Core/NuGet.PackagingCore/PackageIdValidator.cs
    /// </summary>
    public sealed class NugetNameValidationRules
    {
        public const int MaxAllowedNameLength = 100;

        /// <summary>
        /// Private constructor; the class is only used through its static members.
        /// </summary>
        private NugetNameValidationRules()
        {

        }

        internal static ValidationResult CheckIsEmpty(string nameToValidate, string propertyDisplayName)
        {
            return new ValidationResult(
                (!string.IsNullOrEmpty(nameToValidate)).ToValidationStatus(),
                string.Format(ExceptionMessages.ValidationError_Required, propertyDisplayName)
            );
        }

        internal static ValidationResult CheckIsNameTooLong(string nameToValidate, string propertyDisplayName)
        {
            return new ValidationResult(
                (nameToValidate.Length <= MaxAllowedNameLength).ToValidationStatus(),
                string.Format(ExceptionMessages.ValidationError_MaximumLength, propertyDisplayName, MaxAllowedNameLength)
            );
        }

        /// <summary>
        /// The first pattern finds two or more adjacent '_', '.' or '-', e.g. ".-" in "a.-b".
        /// Inside a character class \b means backspace, so the second pattern finds runs of
        /// backspace, space, '.' or '-', e.g. " ." in "a .b".
        /// </summary>
        private static readonly Regex[] _doNotUseTogetherRegex =
        {
            new Regex(@"[_.-]{2,}"),
            new Regex(@"[\b .-]{2,}")
        };
        /// <summary>
        /// Matches any character that is not a word character, whitespace, '_', '.' or '-', e.g.
        /// the '@' in "a@b".
        /// </summary>
        private static readonly Regex _invalidCharsRegex = new Regex(@"[^\w\s_.-]");
        private static readonly string[] _invalidEndingChars = { "_", ".", "-" };
        /// <summary>
        /// Word-character runs joined by single separators: "My.Project_1" matches, while
        /// "My..Project" and "Project." do not; '_' is itself a word character.
        /// </summary>
        private static readonly Regex _nugetIdRegex = new Regex(@"^\w+([_.-]\w+)*$", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);

        public static ValidationResult CheckNameHasInvalidCharacters(string projectName, string propertyDisplayName)
        {
            string errorMessage = string.Empty;

            // Only spaces are trimmed here; tabs and other whitespace stay in the name.
            projectName = projectName.Trim(' '); // Only remove whitespace from start and end of string

            if (projectName.Length == 0)
            {
                return new ValidationResult(
                    ValidationStatus.Invalid,
                    string.Format(ExceptionMessages.ValidationError_Required, propertyDisplayName)
                );
            }

            // Validity is decided only by this match, on the name as transformed by
            // ReplaceWhitespacesWithDot; the checks below only choose the message.
            var isValid = _nugetIdRegex.IsMatch(projectName.ReplaceWhitespacesWithDot()).ToValidationStatus();
            if (isValid == ValidationStatus.Invalid)
            {
                // Distinct offending characters are concatenated, e.g. "a@b#c@" gives "@#".
                var invalidChars = string.Join(string.Empty, _invalidCharsRegex
                    .Matches(projectName.Trim()).Cast<Match>()
                    .Select(m => m.Value)
                    .Distinct());

                if (invalidChars.Any())
                {
                    errorMessage = string.Format(
                        ExceptionMessages.ValidationError_InvalidCharacters,
                        propertyDisplayName, invalidChars
                    );
                }
                else
                {
                    var match = Match.Empty;
                    foreach (var regex in _doNotUseTogetherRegex)
                    {
                        // The first pattern that matches wins, and the message quotes its first
                        // two characters, e.g. '.' and '-' for "a.-b".
                        match = regex.Match(projectName);
                        if (match.Success)
                        {
                            break;
                        }
                    }

                    if (match.Success)
                    {
                        errorMessage = string.Format(
                            ExceptionMessages.NameCharactersNotToUseTogether,
                            propertyDisplayName, match.Value[0], match.Value[1]
                        );
                    }
                    else
                    {
                        // Check for names, that are OK everywhere except the end
                        // (cannot just remove them, because e.g. "ø." is better to be replaced by "o")
                        var endingMatch = _invalidEndingChars.FirstOrDefault(x => projectName.EndsWith(x));
                        // If no cause is found, the result stays Invalid with an empty message.
                        if (endingMatch != null)
                        {
                            errorMessage = string.Format(
                                ExceptionMessages.NameCharactersNotInEnding,
                                propertyDisplayName, endingMatch
                            );
                        }
                    }
                }
            }

            return new ValidationResult(isValid, errorMessage);
        }

        /// <summary>
        /// Runs the empty, length and character checks in that order.
        /// </summary>
        public static ValidationResult GetNameValidationErrors(string name, string propertyDisplayName)
        {
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(name, propertyDisplayName))
                .ConcatCheck(() => CheckIsNameTooLong(name, propertyDisplayName))
                .ConcatCheck(() => CheckNameHasInvalidCharacters(name, propertyDisplayName));
        }
    }
}
