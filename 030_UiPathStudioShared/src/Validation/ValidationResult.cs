/*
 * Represents the result of one validation check: a status, a severity and messages, plus an icon
 * key chosen lazily. CompareTo defines an ordering over results. ConcatCheck folds several checks
 * left to right, starting from EmptyResult. At each step it keeps the current result, takes the
 * new one, or merges the messages when status and severity both match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Shared.Validation
{
    public class ValidationResult : IValidationResult, IComparable<IValidationResult>
    {
        private const string ErrorIconUri = "InvalidInput";

        private const string WarningIconUri = "WarningValidationIcon";

        private const string InfoIconUri = "HelpIcon";

        private const string ValidIconUri = "ValidInput";

        private string _iconUri;

        public ValidationResult(ValidationStatus status, ValidationSeverity severity = ValidationSeverity.Error)
        {
            Status = status;
            Severity = severity;
        }

        public ValidationResult(ValidationStatus status, IEnumerable<string> errorMessages, ValidationSeverity severity = ValidationSeverity.Error)
            : this(status, severity)
        {
            ErrorMessages = errorMessages;
        }

        public ValidationResult(ValidationStatus status, string errorMessage, ValidationSeverity severity = ValidationSeverity.Error)
            : this(status, severity)
        {
            ErrorMessages = new List<string> { errorMessage };
        }

        public string SuccessMessage { get; set; } = LocalizationResources.strings.ValidFieldDefaultMessage;

        public ValidationStatus Status { get; }

        public bool IsValid => Status == ValidationStatus.Valid;

        public IEnumerable<string> ErrorMessages { get; }

        public ValidationSeverity Severity { get; }

        /// <summary>
        /// Invalid warnings and infos are not errors, so they neither stop a ConcatCheck chain nor
        /// make IsValid false in NotifyDataErrorInfoImpl.
        /// </summary>
        public bool IsError => Status == ValidationStatus.Invalid && Severity == ValidationSeverity.Error;

        public string IconUri
        {
            get
            {
                // The key is computed once and cached. An empty key is cached too, since only null
                // triggers recomputation.
                if (_iconUri != null)
                {
                    return _iconUri;
                }
                else
                {
                    _iconUri = GetIconUri();
                    return _iconUri;
                }
            }
        }

        /// <summary>
        /// These are shared instances. ConcatCheck either returns them unchanged or builds new
        /// results, so chaining never alters their state.
        /// </summary>
        public static readonly ValidationResult InternalErrorResult = new ValidationResult(ValidationStatus.InternalError, new List<string>());

        /// <summary>
        /// The starting point for ConcatCheck chains: Unset with Info severity and no messages.
        /// </summary>
        public static readonly ValidationResult EmptyResult = new ValidationResult(ValidationStatus.Unset, new List<string>(), ValidationSeverity.Info);

        public override string ToString()
        {
            if (Status == ValidationStatus.Invalid)
            {
                // Invalid results show their first message, Valid ones show the success text, and
                // any other status shows an empty string.
                return ErrorMessages?.FirstOrDefault();
            }

            if (Status == ValidationStatus.Valid)
            {
                return SuccessMessage;
            }

            return string.Empty;
        }

        /// <summary>
        /// Orders by Status and, for equal status, by Severity, using the enums' underlying values.
        /// Any other IValidationResult type compares as greater than this one.
        /// </summary>
        public int CompareTo(IValidationResult result)
        {
            if (!(result is ValidationResult typedResult))
            {
                return -1;
            }

            if (Status == typedResult.Status)
            {
                return Severity.CompareTo(typedResult.Severity);
            }

            return Status.CompareTo(typedResult.Status);
        }

        public ValidationResult ConcatCheck(Func<ValidationResult> check, bool checkIfError = false)
        {
            // An Invalid Error stops the chain unless checkIfError is set, and an InternalError
            // always stops it; in both cases the check delegate is never called.
            if ((Status == ValidationStatus.Invalid && Severity == ValidationSeverity.Error && !checkIfError)
              || Status == ValidationStatus.InternalError)
            {
                return this;
            }

            var result = check();
            if (result == null)
            {
                return this;
            }

            // A new result with a lower status or a lower severity than the current one is
            // dropped.
            if (result.Status < Status || result.Severity < Severity)
            {
                return this;
            }

            // Equal status and severity merge the messages. For example, two Invalid Warning
            // checks yield one Invalid Warning carrying both messages. Otherwise the new result
            // replaces the current one, along with its own messages.
            if (result.Severity == Severity && result.Status == Status)
            {
                return new ValidationResult(Status, ErrorMessages.Concat(result.ErrorMessages), Severity);
            }

            return result;
        }

        protected string GetIconUri()
        {
            if (Status == ValidationStatus.Valid)
            {
                return ValidIconUri;
            }

            if (Status == ValidationStatus.Invalid)
            {
                switch (Severity)
                {
                    case ValidationSeverity.Error: return ErrorIconUri;
                    case ValidationSeverity.Warning: return WarningIconUri;
                    case ValidationSeverity.Info: return InfoIconUri;
                }
            }

            // Any status other than Valid or Invalid, and any severity not listed above, yields an
            // empty key.
            return string.Empty;
        }
    }
}
