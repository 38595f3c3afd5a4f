using System;
using System.Collections.Generic;
using System.Text;

namespace UiPath.Studio.Contracts.BaseClasses
{
    public class AggregateFailureException<T> : Exception
    {
        /// <summary>
        /// Gets the failures.
        /// </summary>
        /// <value>
        /// The failures.
        /// </value>
        public IDictionary<T, Exception> Failures { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateFailureException{T}"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="failures">The failures.</param>
        public AggregateFailureException(string message, IDictionary<T, Exception> failures)
            : base(message)
        {
            Failures = failures;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateFailureException{T}"/> class.
        /// </summary>
        /// <param name="failures">The failures.</param>
        public AggregateFailureException(IDictionary<T, Exception> failures)
            : base(string.Format(LocalizationResources.ExceptionMessages.AggregateFailureExceptionMessage, typeof(T).Name))
        {
            Failures = failures;
        }

        /// <summary>
        /// Retrieve the information about the aggregate exception.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var sb = new StringBuilder(Message);
            if (Failures?.Count > 0)
            {
                sb.Append(Environment.NewLine);
                foreach (var key in Failures.Keys)
                {
                    sb.Append(key.ToString() + " => " + Failures[key].ToString() + Environment.NewLine);
                }
            }

            return sb.ToString();
        }
    }
}
