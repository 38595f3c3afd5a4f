/*
 * Validates a URL property from a parameter dictionary. The synchronous path accepts only
 * absolute, well-formed http or https addresses, and a flag decides whether an empty value is
 * allowed. The validator variant also queues an asynchronous check through the injected validator;
 * that result arrives later, while the synchronous result is returned at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.App.LocalizationResources;

namespace UiPath.Studio.App.Validation
{
    public sealed class UriValidationRules : AsyncValidationRule
    {
        private readonly IAsyncValidator _asyncValidator;

        public UriValidationRules(IAsyncValidator asyncValidator)
        {
            _asyncValidator = asyncValidator;
        }

        public UriValidationRules WithArguments(string uriNameMember, bool allowEmpty)
        {
            _rule = (parameters) => CheckUri(parameters, uriNameMember, allowEmpty);
            return this;
        }

        public UriValidationRules WithArguments(string uriNameMember, Func<string, Task<string>> validatorFunc, bool allowEmpty)
        {
            _rule = (parameters) => CheckUriWithValidator(parameters, uriNameMember, validatorFunc, allowEmpty);
            return this;
        }

        public static ValidationResult CheckUri(Dictionary<string, object> parameters, string uriNameMember, bool allowEmpty)
        {
            // A missing key is an internal error; a value that is present but not a string arrives
            // as null and is judged as empty.
            if (!TryGetMemberValue(parameters, uriNameMember, out string uri))
            {
                return ValidationResult.InternalErrorResult;
            }

            return ValidationResult.EmptyResult.ConcatCheck(() => CheckValidHttpUri(uri, allowEmpty));
        }

        public ValidationResult CheckUriWithValidator(Dictionary<string, object> parameters, string uriNameMember, Func<string, Task<string>> validatorFunc, bool allowEmpty)
        {
            if (!TryGetMemberValue(parameters, uriNameMember, out string uri))
            {
                return ValidationResult.InternalErrorResult;
            }

            // The async check is registered each time the rule runs, before the synchronous
            // verdict is returned.
            AddAsyncValidation(_asyncValidator, () => CheckCustomValidatorAsync(uri, validatorFunc, allowEmpty));

            return ValidationResult.EmptyResult.ConcatCheck(() => CheckValidHttpUri(uri, allowEmpty));
        }

        private static ValidationResult CheckValidHttpUri(string uri, bool allowEmpty)
        {
            if (string.IsNullOrEmpty(uri))
            {
                if (!allowEmpty)
                {
                    return new ValidationResult(ValidationStatus.Invalid, ExceptionMessages.EmptyURL);
                }

                return new ValidationResult(ValidationStatus.Valid);
            }

            // Both parsing checks must pass and the scheme must be http or https, so an ftp
            // address or a relative path such as /docs fails.
            var isValid = Uri.IsWellFormedUriString(uri, UriKind.Absolute)
                && Uri.TryCreate(uri, UriKind.Absolute, out var parsedUri)
                && (parsedUri.Scheme == Uri.UriSchemeHttp || parsedUri.Scheme == Uri.UriSchemeHttps);
            return new ValidationResult(isValid.ToValidationStatus(), ExceptionMessages.InvalidURL);
        }

        /// <summary>
        /// Mirrors the empty-value handling of the synchronous check, so the custom validator is
        /// never called with an empty URL.
        /// </summary>
        private static async Task<ValidationResult> CheckCustomValidatorAsync(string uri, Func<string, Task<string>> validatorFunc, bool allowEmpty)
        {
            if (string.IsNullOrEmpty(uri))
            {
                if (!allowEmpty)
                {
                    return new ValidationResult(ValidationStatus.Invalid, ExceptionMessages.EmptyURL);
                }

                return new ValidationResult(ValidationStatus.Valid);
            }

            var errorMessage = await validatorFunc.Invoke(uri);
            // The custom validator signals success with a null or empty message; any other text
            // becomes the error shown.
            return new ValidationResult(string.IsNullOrEmpty(errorMessage).ToValidationStatus(), errorMessage);
        }
    }
}
