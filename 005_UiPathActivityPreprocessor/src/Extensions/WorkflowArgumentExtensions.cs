/*
 * Maps a workflow argument's Kind string to an ArgumentDirection.
 */
using System.Activities;
using UiPath.ActivityPreprocessor.Exceptions;
using UiPath.ActivityPreprocessor.Properties;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.ActivityPreprocessor.Extensions
{
    public static class WorkflowArgumentExtensions
    {
        /// <summary>
        /// The match is exact and case-sensitive. "OutArgument" gives Out. "outArgument", null or
        /// any other Kind throws InvalidArgumentException, with the argument's name and kind
        /// formatted into the resource message.
        /// </summary>
        public static ArgumentDirection GetArgumentDirection(this WorkflowArgument argument)
            => argument.Kind switch
            {
                "InArgument" => ArgumentDirection.In,
                "InOutArgument" => ArgumentDirection.InOut,
                "OutArgument" => ArgumentDirection.Out,
                _ => throw new InvalidArgumentException(string.Format(Resources.TemplatedWorkflowBuilder_UnsupportedArgumentDirection, argument.Name, argument.Kind))
            };
    }
}
