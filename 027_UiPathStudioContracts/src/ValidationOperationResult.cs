/*
 * Status-and-message outcome of a validation, with shared Valid and Canceled instances, optional
 * errors and a project-validated flag. Equality and hashing use only status and message, so Errors
 * and IsProjectValidated never affect them.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts;

public sealed class ValidationOperationResult
{
    /// <summary>
    /// These static instances are shared by every caller, so setting Errors or IsProjectValidated
    /// on one of them is seen everywhere.
    /// </summary>
    public static readonly ValidationOperationResult Valid = new(ValidationOperationStatus.Valid, string.Empty);
    
    public static readonly ValidationOperationResult Canceled = new(ValidationOperationStatus.Cancelled, string.Empty);
    
    public string ValidationMessage { get; }

    public ValidationOperationStatus ValidationOperationStatus { get; }

    public IReadOnlyCollection<ErrorSource> Errors { get; set; }

    public bool IsProjectValidated { get; set; }

    public ValidationOperationResult(ValidationOperationStatus validationOperationStatus, string validationMessage = null)
    {
        ValidationOperationStatus = validationOperationStatus;
        ValidationMessage = validationMessage;
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The private typed Equals is reached only after the type check passes, so it never
        // receives null.
        return obj.GetType() == GetType() && Equals((ValidationOperationResult)obj);
    }

    public override int GetHashCode()
    {
        return (((int)ValidationOperationStatus * 397) ^ (ValidationMessage != null ? ValidationMessage.GetHashCode() : 0));
    }

    private bool Equals(ValidationOperationResult other)
    {
        return ValidationOperationStatus == other.ValidationOperationStatus && ValidationMessage == other.ValidationMessage;
    }
}
