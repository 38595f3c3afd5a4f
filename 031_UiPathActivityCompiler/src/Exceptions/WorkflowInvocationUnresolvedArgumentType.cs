/*
 * Preprocessing exception for an invocation argument whose type cannot be resolved. The resource
 * receives typeName, argumentName, then documentName, which differs from the constructor's
 * parameter order.
 */
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Exceptions
{
    internal sealed class WorkflowInvocationUnresolvedArgumentType : UiPathLocalizedException
    {
        public WorkflowInvocationUnresolvedArgumentType(string documentName, string typeName, string argumentName)
            : base(string.Format(Resources.WorkflowInvokeListBuilder_WorkflowInvocationUnresolvedArgumentType_Exception, typeName, argumentName, documentName), Categories.Preprocessing)
        {
        }
    }
}
