// This file is internal to Studio
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts.Interfaces.Errors;

namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// One reported error with its description, code, rule, file, severity, origin and optional
    /// details. Equality and hashing compare all seven fields by value, so equal copies match in
    /// sets and dictionaries. The properties stay settable, so changing one while the instance is a
    /// key changes its hash.
    /// </summary>
    [Serializable]
    [SuppressMessage("Minor Code Smell", "S1210:\"Equals\" and the comparison operators should be overridden when implementing \"IComparable\"", Justification = "<Pending>")]
    [SuppressMessage("Design", "CA1036:Override methods on comparable types", Justification = "Since this mixes Equality and idempotent comparison, this implementation cannot derive from the comparison implementation. (The base comparison should have been an actual object)")]
    public sealed class ErrorSource : IEquatable<ErrorSource>
    {
        /// <summary>
        /// Text fields are trimmed, and null stays null. Severity falls back to TraceLevel.Error
        /// and origin to Other. Assigning the properties directly later skips the trimming.
        /// </summary>
        public ErrorSource(string description, string code = null, string ruleName = null, string file = null,
            TraceLevel? errorSeverity = null, GenericErrorDetails errorDetails = null, ErrorOrigin errorOrigin = ErrorOrigin.Other)
        {
            Code = code?.Trim();
            RuleName = ruleName?.Trim();
            Description = description?.Trim();
            File = file?.Trim();
            Severity = errorSeverity ?? TraceLevel.Error;
            ErrorDetails = errorDetails;
            ErrorOrigin = errorOrigin;
        }

        public string RuleName { get; set; }

        public string Code { get; set; }
        public string Description { get; set; }
        public GenericErrorDetails ErrorDetails { get; set; }
        public ErrorOrigin ErrorOrigin { get; set; }
        public string File { get; set; }
        public TraceLevel Severity { get; set; }

        #region Equality

        public bool Equals(ErrorSource other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (this.GetType() != other.GetType())
            {
                return false;
            }

            // Strings compare ordinally with ==. Details match when both are null or when this
            // side's details' Equals accepts the other's, so null details here never equal
            // non-null ones.
            return this.Code == other.Code &&
                   this.RuleName == other.RuleName
                   && this.Description == other.Description
                   && ((ErrorDetails?.Equals(other.ErrorDetails) ?? false) ||
                      (this.ErrorDetails == null && other.ErrorDetails == null))
                   && this.File == other.File
                   && this.Severity == other.Severity
                   && this.ErrorOrigin == other.ErrorOrigin;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an ErrorSource, including null, turns into null through the
            // as cast and compares unequal.
            return this.Equals(obj as ErrorSource);
        }

        /// <summary>
        /// Folds the same seven fields as Equals by multiplying by 397 and then XOR-ing, with null
        /// fields adding 0. The unchecked block lets the multiplication wrap instead of throwing in
        /// a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Code is not null ? Code.GetHashCode() : 0;
                hashCode = hashCode * 397 ^ (RuleName is not null ? RuleName.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (Description is not null ? Description.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (ErrorDetails is not null ? ErrorDetails.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (File is not null ? File.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (int)Severity;
                hashCode = hashCode * 397 ^ (int)ErrorOrigin;
                return hashCode;
            }
        }
        #endregion
    }
}
