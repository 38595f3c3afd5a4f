/*
 * Builds a rule that checks whether a named property holds an identifier. The value must be
 * non-empty and start with an underscore or a character that passes char.IsLetter. The rest may
 * contain only ASCII letters, digits and underscores. The two checks are chained with ConcatCheck,
 * so the character check runs only on non-empty values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UiPath.Studio.Shared.Validation
{
    public static class VbIdentifierValidationRules
    {
        private const char ValidNonAlphaNumericCharacter = '_';

        /// <summary>
        /// The trailing * also lets the pattern match empty strings between allowed characters.
        /// Those empty matches add nothing once joined, so only runs of disallowed characters
        /// remain.
        /// </summary>
        private static readonly Regex _invalidCharsRegex = new Regex($"[^a-zA-Z0-9{ValidNonAlphaNumericCharacter}]*");

        public static ValidationRule GetRules(string vbIdentifierMember)
        {
            return new ValidationRule(parameters => CheckIdentifier(parameters, vbIdentifierMember));
        }

        private static ValidationResult CheckIdentifier(Dictionary<string, object> parameters, string vbIdentifierMember)
        {
            // A missing entry gives InternalErrorResult. A value that is not a string becomes null
            // and fails the empty check.
            if (!parameters.TryGetValue(vbIdentifierMember, out object identifierValue))
            {
                return ValidationResult.InternalErrorResult;
            }

            var identifier = identifierValue as string;
            // CheckIsEmpty returns Invalid Error for null or empty text, which stops the chain
            // before HasInvalidCharacters indexes the first character.
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(identifier))
                .ConcatCheck(() => HasInvalidCharacters(identifier));
        }

        private static ValidationResult CheckIsEmpty(string projectName)
        {
            var isValidStatus = (!string.IsNullOrEmpty(projectName)).ToValidationStatus();
            return new ValidationResult(isValidStatus, LocalizationResources.ExceptionMessages.EmptyIdentifier);
        }

        private static ValidationResult HasInvalidCharacters(string vbIdentifierMemberValue)
        {
            var isValid = false;
            string messageWhenError = null;

            // The leading character is checked first. For example, "1abc" fails here, and its
            // other characters are not examined.
            if (vbIdentifierMemberValue[0] != ValidNonAlphaNumericCharacter && !char.IsLetter(vbIdentifierMemberValue[0]))
            {
                messageWhenError = string.Format(LocalizationResources.ExceptionMessages.InvalidIdentifier_StartsWithInvalidCharacter, ValidNonAlphaNumericCharacter);
            }
            else
            {
                // Joins the distinct disallowed runs. For example, "a-b$c-" matches "", "-", "",
                // "$", "", "-" and "", so the result is "-$". A run such as "--" counts as a
                // single match.
                var invalidCharsString = string.Join(string.Empty, _invalidCharsRegex.Matches(vbIdentifierMemberValue).Cast<Match>().Select(m => m.Value).Distinct());

                // Count() enumerates the characters, so zero means no disallowed character was
                // found.
                if (invalidCharsString.Count() == 0)
                {
                    isValid = true;
                }
                else
                {
                    messageWhenError = string.Format(LocalizationResources.ExceptionMessages.InvalidIdentifier_ContainsInvalidCharacters, invalidCharsString);
                }
            }

            var isValidStatus = isValid.ToValidationStatus();
            // On success messageWhenError stays null, so the result then carries a single null
            // message.
            return new ValidationResult(isValidStatus, messageWhenError);
        }
    }
}
