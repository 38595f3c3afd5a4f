using System;
using System.Collections.Generic;
using System.Linq;

using UiPath.Studio.Contracts.LocalizationResources;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Represents an Exception that encapsulates previous Exceptions that has happened.
/// </summary>
public sealed class AggregateFailureException<T> : Exception
{
    /// <summary>
    /// Represents the collection of failures related to the
    /// <see cref="AggregateFailureException{T}" />.
    /// </summary>
    public IDictionary<T, Exception> Failures { get; }

    public AggregateFailureException(string message, IDictionary<T, Exception> failures)
        : base(message) => Failures = failures;

    public AggregateFailureException(IDictionary<T, Exception> failures)
        : base(String.Format(ExceptionMessages.AggregateFailureExceptionMessage, typeof(T).Name))
        => Failures = failures;

    public override string ToString()
    {
        var result = new System.Text.StringBuilder(Message);
        if (Failures?.Count > 0)
        {
            result.Append(Environment.NewLine);
            foreach (var failure in Failures.Keys)
            {
                result.Append($"{failure} => {Failures[failure]}{Environment.NewLine}");
            }
        }

        return result.ToString();
    }
}
