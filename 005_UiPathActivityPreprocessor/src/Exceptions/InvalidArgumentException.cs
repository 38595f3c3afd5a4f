/*
 * Defines a sealed, serializable localized exception whose public constructors all put it in the
 * TemplateMerge category.
 */
using System;
using System.Runtime.Serialization;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.Exceptions
{
    /// <inheritdoc />
    [Serializable]
    internal sealed class InvalidArgumentException : UiPathLocalizedException
    {
        /// <summary>
        /// Called by each public constructor after the base constructor has run, so this Category
        /// assignment comes last in construction.
        /// </summary>
        private void Init()
        {
            Category = Categories.TemplateMerge;
        }

        /// <inheritdoc />
        public InvalidArgumentException()
        {
            Init();
        }

        /// <inheritdoc />
        public InvalidArgumentException(string message) : base(message)
        {
            Init();
        }

        /// <inheritdoc />
        public InvalidArgumentException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        /// <inheritdoc />
        private InvalidArgumentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
