/*
 * Exception for workflow invoke expression problems, tagged Preprocessing by Init in every public
 * constructor. The overloads take a plain message, a format string with args, or an inner
 * exception. The private serialization constructor leaves the category to the base state.
 */
using System;
using System.Runtime.Serialization;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    internal sealed class WorkflowInvokeExpressionException : UiPathLocalizedException
    {
        #region Constructors

        private void Init()
        {
            Category = Categories.Preprocessing;
        }

        public WorkflowInvokeExpressionException()
        {
            Init();
        }

        public WorkflowInvokeExpressionException(string message) : base(message, (string)null)
        {
            Init();
        }

        /// <summary>
        /// string.Format runs before the base constructor, so mismatched placeholders throw
        /// FormatException instead of this type.
        /// </summary>
        public WorkflowInvokeExpressionException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args), (string)null)
        {
            Init();
        }

        public WorkflowInvokeExpressionException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        private WorkflowInvokeExpressionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
