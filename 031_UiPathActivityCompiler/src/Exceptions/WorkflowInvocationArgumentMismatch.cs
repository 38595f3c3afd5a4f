/*
 * Preprocessing-category exception for workflow invocation argument mismatches. The category goes
 * straight to the base constructor instead of through an Init call.
 */
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    internal sealed class WorkflowInvocationArgumentMismatch : UiPathLocalizedException
    {
        public WorkflowInvocationArgumentMismatch(string message) : base(message, Categories.Preprocessing)
        {
        }
    }
}
