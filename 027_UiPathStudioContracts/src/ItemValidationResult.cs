/*
 * Accumulates the outcome of validating items: a valid flag, a cancel flag, a message and a
 * thread-safe bag of ErrorSource entries. CreateResult builds a result from a list of errors, and
 * AppendResult folds another result into this one. AsValidationOperationResult converts to the
 * status form, and cancellation outranks invalidity there.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TelemetryClient.Util;

namespace UiPath.Studio.Contracts
{
    [Serializable]
    public sealed class ItemValidationResult
    {
        public ItemValidationResult() { }

        public ItemValidationResult(bool isValid, string validationErrorMessage = null, bool canceled = false)
        {
            IsValid = isValid;
            ValidationErrorMessage = validationErrorMessage;
            Canceled = canceled;
        }

        public bool Canceled { get; set; }

        public bool IsValid { get; set; }

        [SuppressMessage("Minor Code Smell", "S2365:Properties should not make collection or array copies", Justification = "<Pending>")]
        public ConcurrentBag<ErrorSource> Errors { get; set; } = new();

        public string ValidationErrorMessage { get; set; }

        public static ItemValidationResult CreateValidResult() => new(isValid: true);

        public static ItemValidationResult CreateResult(IReadOnlyCollection<ErrorSource> errors)
        {
            // errors must not be null. An empty list gives a valid result; otherwise the first
            // error's description becomes the message, so errors "A" and "B" give the message "A"
            // with both in Errors.
            if (errors.Count == 0)
            {
                return CreateValidResult();
            }

            return new ItemValidationResult(isValid: false, validationErrorMessage: errors.First().Description)
            {
                Errors = new ConcurrentBag<ErrorSource>(errors)
            };
        }

        public void AppendResult(ItemValidationResult result)
        {
            // A valid result is skipped entirely, even if it carries errors or a cancel flag. An
            // invalid one makes this result invalid and can set Canceled but never clears it. It
            // also overwrites the message, so the last appended message wins.
            if (result.IsValid)
            {
                return;
            }

            if (result.Canceled)
            {
                Canceled = true;
            }
            
            IsValid = false;
            ValidationErrorMessage = result.ValidationErrorMessage;
            result.Errors.ForEach(e => this.Errors.Add(e));
        }

        public ValidationOperationResult AsValidationOperationResult(string newMessage = null)
        {
            if (Canceled)
            {
                return ValidationOperationResult.Canceled;
            }

            if (!IsValid)
            {
                // newMessage replaces the stored message only in this invalid case, and the
                // returned result shares this Errors bag instead of copying it.
                return new ValidationOperationResult(ValidationOperationStatus.NotValid, newMessage ?? ValidationErrorMessage)
                {
                    Errors = this.Errors
                };
            }

            return ValidationOperationResult.Valid;
        }
    }
}
