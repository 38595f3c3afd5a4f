/*
 * Builds rules that check a variable or argument identifier for Visual Basic or C#.
 * CheckIdentifier reads the value and chains an emptiness check with a character check. The
 * character check tests the first character itself and then asks the matching CodeDom provider
 * whether the whole identifier is valid.
 */
using CodeDom = Microsoft.CSharp;

using UiPath.Project;
using System.CodeDom.Compiler;

namespace UiPath.Studio.App.Validation
{
    public static class IdentifierValidationRules
    {
        private const char ValidNonAlphaNumericCharacter = '_';

        public static ValidationRule GetVbRules(string vbIdentifierMember)
        {
            // Fixed to Visual Basic; GetRules lets the caller choose the language.
            return new ValidationRule(parameters => CheckIdentifier(parameters, vbIdentifierMember, ExpressionLanguage.VisualBasic));
        }

        public static ValidationRule GetRules(string vbIdentifierMember, ExpressionLanguage language)
        {
            return new ValidationRule(parameters => CheckIdentifier(parameters, vbIdentifierMember, language));
        }

        private static ValidationResult CheckIdentifier(Dictionary<string, object> parameters, string vbIdentifierMember, ExpressionLanguage language)
        {
            // Only a missing key is an internal error; a non-string value becomes null and fails
            // the emptiness check.
            if (!parameters.TryGetValue(vbIdentifierMember, out var identifierValueObject))
                return ValidationResult.InternalErrorResult;

            var identifierValue = identifierValueObject as string;

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(identifierValue))
                .ConcatCheck(() => HasInvalidCharacters(identifierValue, language));
        }

        public static ValidationResult CheckIsEmpty(string projectName)
        {
            return new ValidationResult(
                (!string.IsNullOrEmpty(projectName)).ToValidationStatus(),
                LocalizationResources.ExceptionMessages.EmptyIdentifier,
                ValidationSeverity.Error);
        }

        public static ValidationResult HasInvalidCharacters(string vbIdentifierMemberValue, ExpressionLanguage language)
        {
            var isValid = false;
            string errorMessage = null;

            // Requires a non-empty string, because it reads the first character directly. "1abc"
            // stops here with a message naming '_' as the allowed non-letter start. "_a b" gets
            // past this test and is then rejected by the provider because of the space.
            if (vbIdentifierMemberValue[0] == ValidNonAlphaNumericCharacter || char.IsLetter(vbIdentifierMemberValue[0]))
            {
                // Any language other than CSharp uses the Visual Basic provider. The using
                // declaration disposes the provider when the method returns.
                using var codeProvider = language != ExpressionLanguage.CSharp
                                        ? (CodeDomProvider) new Microsoft.VisualBasic.VBCodeProvider()
                                        : new CodeDom.CSharpCodeProvider();

                if (codeProvider.IsValidIdentifier(vbIdentifierMemberValue))
                {
                    isValid = true;
                }
                else
                {
                    errorMessage = LocalizationResources.ExceptionMessages.InvalidIdentifier_ContainsInvalidCharacters;
                }
            }
            else
            {
                // In this branch, and when the provider rejects the name, isValid stays false and
                // an error message is set; on success the message stays null.
                errorMessage = string.Format(LocalizationResources.ExceptionMessages.InvalidIdentifier_StartsWithInvalidCharacter, ValidNonAlphaNumericCharacter);
            }

            return new ValidationResult(isValid.ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }
    }
}
