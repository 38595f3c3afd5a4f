/*
 * Orderable validation result that says whether it is an error and redeclares ToString.
 */
using System;

namespace UiPath.Studio.Shared.Validation
{
    public interface IValidationResult : IComparable<IValidationResult>
    {
        string ToString();
        bool IsError { get; }
    }
}
