/*
 * Exception raised when identifier generation fails, offering the usual message and
 * inner-exception constructors plus a serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace UiPath.Studio.Workflow.Shared.Exceptions
{
    /// <summary>
    /// The exception that is thrown when generating identifiers has failed.
    /// </summary>
    [Serializable]
    public sealed class GenerateIdentifierException : Exception
    {
        public GenerateIdentifierException()
        {
        }

        public GenerateIdentifierException(string message)
            : base(message)
        {
        }

        public GenerateIdentifierException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Private is enough for the serialization infrastructure to rebuild the exception, because
        /// the class is sealed.
        /// </summary>
        private GenerateIdentifierException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
