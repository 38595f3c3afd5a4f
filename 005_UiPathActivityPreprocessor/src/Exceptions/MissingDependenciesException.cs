/*
 * Defines a sealed, serializable localized exception whose public constructors all set the
 * TemplateMerge category through one private helper.
 */
using System;
using System.Runtime.Serialization;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.Exceptions
{
    /// <inheritdoc />
    [Serializable]
    internal sealed class MissingDependenciesException : UiPathLocalizedException
    {
        /// <summary>
        /// Each public constructor calls this after its base constructor, so the category
        /// assignment happens last.
        /// </summary>
        private void Init()
        {
            Category = Categories.TemplateMerge;
        }

        /// <inheritdoc />
        public MissingDependenciesException()
        {
            Init();
        }

        /// <inheritdoc />
        public MissingDependenciesException(string message) : base(message)
        {
            Init();
        }

        /// <inheritdoc />
        public MissingDependenciesException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        /// <inheritdoc />
        private MissingDependenciesException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
