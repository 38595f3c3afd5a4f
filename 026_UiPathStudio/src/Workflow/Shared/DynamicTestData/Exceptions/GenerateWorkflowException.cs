/*
 * Exception type for failures while generating a workflow, with the usual constructors, including
 * the one used by runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace UiPath.Studio.Workflow.Shared.DynamicTestData.Exceptions
{
    [Serializable]
    public sealed class GenerateWorkflowException : Exception
    {
        public GenerateWorkflowException()
        {
        }

        public GenerateWorkflowException(string message)
            : base(message)
        {
        }

        public GenerateWorkflowException(string message, Exception inner)
#pragma warning disable RS0030 // Do not used banned APIs
            : base(message, inner)
#pragma warning restore RS0030 // Do not used banned APIs
        {
        }

        /// <summary>
        /// Called by the runtime when an instance is rebuilt from serialized data.
        /// </summary>
        private GenerateWorkflowException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
