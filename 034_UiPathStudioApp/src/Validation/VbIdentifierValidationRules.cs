/*
 * Builds validation rules that check one named parameter as a Visual Basic identifier.
 * CheckIdentifier looks up the value and treats non-string values as null. It then chains an
 * emptiness check and a character check through ConcatCheck. The character check first requires a
 * leading letter or underscore, then relies on VBCodeProvider.IsValidIdentifier for the whole
 * name.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.Validation
{
    /// <summary>
    /// Class containing a group of VB identifier validation rules
    /// </summary>
    public static class VbIdentifierValidationRules
    {
        private const char ValidNonAlphaNumericCharacter = '_';

        /// <summary>
        /// Gets the rules or a VB identifier.
        /// </summary>
        public static ValidationRule GetRules(string vbIdentifierMember)
        {
            // Each call creates a new rule bound to the given parameter name.
            return new ValidationRule(parameters => CheckIdentifier(parameters, vbIdentifierMember));
        }

        private static ValidationResult CheckIdentifier(Dictionary<string, object> parameters, string vbIdentifierMember)
        {
            if (!parameters.TryGetValue(vbIdentifierMember, out var vbIdentifierMemberValueObj))
                return ValidationResult.InternalErrorResult;

            // The as cast turns a non-string value, such as a number, into null, and CheckIsEmpty
            // then reports it as empty.
            var identifierValue = vbIdentifierMemberValueObj as string;

            var identifierValidationResult = ValidationResult.EmptyResult
                   .ConcatCheck(() => CheckIsEmpty(identifierValue),
                   false)
                   .ConcatCheck(() => HasInvalidCharacters(identifierValue), false);

            return identifierValidationResult;
        }

        /// <summary>
        /// Checks if identifier is empty.
        /// </summary>
        /// <param name="projectName">Identifier to be validated.</param>
        /// <returns>The <see cref="ValidationResult"/>.</returns>
        public static ValidationResult CheckIsEmpty(string projectName)
        {
            // The empty-identifier message is attached whether or not the value is actually empty.
            return new ValidationResult((!string.IsNullOrEmpty(projectName)).ToValidationStatus(), ExceptionMessages.EmptyIdentifier);
        }

        /// <summary>
        /// Checks if identifier contains unsupported characters.
        /// </summary>
        /// <param name="vbIdentifierMemberValue">Identifier to be validated.</param>
        /// <returns>The <see cref="ValidationResult"/>.</returns>
        public static ValidationResult HasInvalidCharacters(string vbIdentifierMemberValue)
        {
            var isValidIdentifier = false;
            string invalidIdentifierMessage = null;

            // The first character is tested on its own: "_count" and "total" go on to the
            // provider, while "1st" stops here and gets the start-character message formatted with
            // '_'.
            if (vbIdentifierMemberValue[0] == ValidNonAlphaNumericCharacter ||
                char.IsLetter(vbIdentifierMemberValue[0]))
            {
                using (var provider = new VBCodeProvider())
                {
                    // The provider judges the whole string, so a name such as "a-b" passes the
                    // first-character test but fails here.
                    if (provider.IsValidIdentifier(vbIdentifierMemberValue))
                        isValidIdentifier = true;
                    else
                        invalidIdentifierMessage = ExceptionMessages.InvalidIdentifier_ContainsInvalidCharacters;
                }
            }
            else
            {
                invalidIdentifierMessage = string.Format(ExceptionMessages.InvalidIdentifier_StartsWithInvalidCharacter, ValidNonAlphaNumericCharacter);
            }

            // isValidIdentifier stays false on both failure paths, so only the provider's
            // acceptance gives Valid. On success the message is null.
            return new ValidationResult(isValidIdentifier.ToValidationStatus(), invalidIdentifierMessage);
        }
    }
}
