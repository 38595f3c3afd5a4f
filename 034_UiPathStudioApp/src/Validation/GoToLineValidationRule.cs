/*
 * Validates a go-to-line entry: the value must be a string holding an integer between 1 and an
 * upper limit fixed by WithArguments.
 */
namespace UiPath.Studio.App.Validation
{
    public sealed class GoToLineValidationRule : AsyncValidationRule
    {
        /// <summary>
        /// Sets the rule arguments.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="upperLimit">Line number upper limit.</param>
        public GoToLineValidationRule WithArguments(string propertyName, int upperLimit)
        {
            _rule = parameters => CheckLineNumber(parameters, propertyName, upperLimit);

            return this;
        }

        private ValidationResult CheckLineNumber(Dictionary<string, object> parameters, string propertyName, int upperLimit)
        {
            // The value must arrive as a string. An int or a missing key gives InternalErrorResult
            // rather than a user-facing error.
            if (!parameters.TryGetValue(propertyName, out var lineObject) || lineObject is not string lineNumberString)
                return ValidationResult.InternalErrorResult;

            // Both bounds are inclusive. With upperLimit 120, "1" and "120" pass, while "0", "121"
            // and "abc" all give the message that names 120.
            if (int.TryParse(lineNumberString, out var lineNumber) && lineNumber <= upperLimit && lineNumber >= 1)
                return new ValidationResult(ValidationStatus.Valid, ValidationSeverity.Error);

            return new ValidationResult(ValidationStatus.Invalid, string.Format(LocalizationResources.ExceptionMessages.ValidationError_GoToLine, upperLimit), ValidationSeverity.Error);
        }
    }
}
