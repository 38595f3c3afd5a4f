using UiPath.ActivityCompiler.Logging;
using UiPath.WorkflowProcessor.Common.Exceptions;

namespace UiPath.ActivityCompiler.Exceptions
{
    class WorkflowArgumentsException : UiPathLocalizedException
    {
        /// <summary>
        /// Argument errors are always reported under the Preprocessing category.
        /// </summary>
        public WorkflowArgumentsException(string message) : base(message, Categories.Preprocessing)
        {
        }
    }
}
