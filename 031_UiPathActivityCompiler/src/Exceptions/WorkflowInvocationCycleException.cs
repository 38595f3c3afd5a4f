/*
 * Exception for a cycle among invoked workflows. Init tags it with the Preprocessing category in
 * each public constructor, while the private serialization constructor skips Init and leaves state
 * to the base. There is no format-string overload, so callers format messages themselves.
 */
using System;
using System.Runtime.Serialization;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    [Serializable]
    internal sealed class WorkflowInvocationCycleException : UiPathLocalizedException
    {
        #region Constructors

        private void Init()
        {
            Category = Categories.Preprocessing;
        }

        public WorkflowInvocationCycleException()
        {
            Init();
        }

        public WorkflowInvocationCycleException(string message) : base(message, (string)null)
        {
            Init();
        }

        public WorkflowInvocationCycleException(string message, Exception inner) : base(message, inner)
        {
            Init();
        }

        private WorkflowInvocationCycleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
