/*
 * Defines a sealed, serializable localized exception. Its public constructors all assign the
 * TemplateMerge category through one helper.
 */
using System;
using System.Runtime.Serialization;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.Exceptions
{
    /// <inheritdoc />
    [Serializable]
    internal sealed class InvalidPlaceholderException : UiPathLocalizedException
    {
        /// <summary>
        /// Runs at the end of each public constructor, after base construction, so TemplateMerge is
        /// the category the caller sees.
        /// </summary>
        private void Init()
        {
            Category = Categories.TemplateMerge;
        }

        /// <inheritdoc />
        public InvalidPlaceholderException()
        {
            Init();
        }

        /// <inheritdoc />
        public InvalidPlaceholderException(string message) : base(message)
        {
            Init();
        }

        /// <inheritdoc />
        public InvalidPlaceholderException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        /// <inheritdoc />
        private InvalidPlaceholderException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
