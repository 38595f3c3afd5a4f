/*
 * Defines a sealed, serializable localized exception for the template merge step. Each public
 * constructor sets its category to TemplateMerge through one shared helper.
 */
using System;
using System.Runtime.Serialization;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.Exceptions
{
    /// <inheritdoc />
    [Serializable]
    internal sealed class InvalidExecutionTemplateException : UiPathLocalizedException
    {
        /// <summary>
        /// Shared by the three public constructors so the category is set in one place. It runs
        /// after the base constructor, so the base cannot overwrite this value.
        /// </summary>
        private void Init()
        {
            Category = Categories.TemplateMerge;
        }

        /// <inheritdoc />
        public InvalidExecutionTemplateException()
        {
            Init();
        }

        /// <inheritdoc />
        public InvalidExecutionTemplateException(string message) : base(message)
        {
            Init();
        }

        /// <inheritdoc />
        public InvalidExecutionTemplateException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        /// <inheritdoc />
        private InvalidExecutionTemplateException(SerializationInfo info, StreamingContext context) : base(
            info, context)
        {
        }
    }
}
