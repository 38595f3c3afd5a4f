/*
 * Holds the immutable outcome of a validation check: a status, a severity and error messages, plus
 * a display icon key and text. Checks are combined by calling ConcatCheck on a starting result,
 * usually the shared empty one, so each check's outcome either replaces, merges with or is ignored
 * against the result so far, and errors stop later checks. CompareTo orders results by status,
 * then by severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.App.LocalizationResources;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.App.Validation
{
    public sealed class ValidationResult : NotifyPropertyChangedImpl, IValidationResult, IComparable<IValidationResult>
    {
        /// <summary>
        /// EmptyResult, with Unset status and Info severity, is the usual start of a ConcatCheck
        /// chain; InternalErrorResult marks missing or mistyped parameters and stops any chain it
        /// reaches.
        /// </summary>
        public static readonly ValidationResult InternalErrorResult = new ValidationResult(ValidationStatus.InternalError, new List<string>());
        public static readonly ValidationResult EmptyResult = new ValidationResult(ValidationStatus.Unset, new List<string>(), ValidationSeverity.Info);

        private const string ErrorIconUri = "InvalidInput";
        private const string WarningIconUri = "WarningIcon";
        private const string InfoIconUri = "HelpIcon";
        private const string ValidIconUri = "ValidInput";

        private string _iconUri;

        public string SuccessMessage { get; set; } = strings.ValidFieldDefaultMessage;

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

        public ValidationStatus Status { get; }
        public bool IsValid => Status == ValidationStatus.Valid;
        public IEnumerable<string> ErrorMessages { get; }
        public ValidationSeverity Severity { get; }
        public bool IsError => Status == ValidationStatus.Invalid && Severity == ValidationSeverity.Error;

        public string IconUri
        {
            get
            {
                // Computed on first read and cached; status and severity can't change afterwards,
                // so the cached key stays right.
                if (_iconUri == null)
                {
                    _iconUri = GetIconUri();
                }

                return _iconUri;
            }
        }

        public override string ToString()
        {
            if (Status == ValidationStatus.Invalid)
            {
                // Invalid results show their first message; a null message list gives null.
                return ErrorMessages?.FirstOrDefault();
            }
            else if (Status == ValidationStatus.Valid)
            {
                return SuccessMessage;
            }

            return string.Empty;
        }

        public int CompareTo(IValidationResult other)
        {
            // Against any other IValidationResult implementation, this result always compares as
            // smaller.
            if (!(other is ValidationResult o))
            {
                return -1;
            }

            if (Status == o.Status)
            {
                return Severity.CompareTo(o.Severity);
            }

            return Status.CompareTo(o.Status);
        }

        public ValidationResult ConcatCheck(Func<ValidationResult> check, bool checkIfError = false)
        {
            // Error-level invalid results skip the check unless checkIfError is set, and internal
            // errors always skip it, so the check delegate is not even run.
            if ((Status == ValidationStatus.Invalid && Severity == ValidationSeverity.Error && !checkIfError) || Status == ValidationStatus.InternalError)
            {
                return this;
            }

            ValidationResult outputResult = check();

            if (outputResult == null)
            {
                return this;
            }

            // Compares by the enums' underlying order: a check whose status or severity ranks
            // lower than the current one is dropped.
            if (outputResult.Status < Status || outputResult.Severity < Severity)
            {
                return this;
            }

            // With the same status and severity, messages are merged, so two invalid errors give
            // one invalid error listing both messages.
            if (outputResult.Severity == Severity && outputResult.Status == Status)
            {
                return new ValidationResult(Status, ErrorMessages?.Concat(outputResult.ErrorMessages ?? new List<string>()), Severity);
            }

            // Otherwise the check's result replaces the current one outright, discarding earlier
            // messages.
            return outputResult;
        }

        private string GetIconUri()
        {
            if (Status == ValidationStatus.Valid)
            {
                return ValidIconUri;
            }
            else if (Status == ValidationStatus.Invalid)
            {
                switch (Severity)
                {
                    case ValidationSeverity.Error:
                        return ErrorIconUri;
                    case ValidationSeverity.Warning:
                        return WarningIconUri;
                    case ValidationSeverity.Info:
                        return InfoIconUri;
                }
            }

            // Unset and internal-error results, and invalid results with any other severity, get
            // no icon key.
            return string.Empty;
        }
    }
}
