/*
 * Renders a trace message as a single line of text: the message, prefixed with the category and
 * followed by the duration when those are present.
 */
using UiPath.ActivityCompiler.Properties;

namespace UiPath.WorkflowProcessor.Common.Logging
{
    public class TextMessageFormatter : ILogMessageFormatter
    {
        public string GetMessage(WorkflowProcessorTraceMessage message)
        {
            var result = string.Empty;
            // An empty or null message yields an empty string even if a category or duration is
            // set.
            if (!string.IsNullOrEmpty(message.Message))
            {
                result = message.Message;
                if (!string.IsNullOrEmpty(message.Category))
                    result = message.Category + ": " + result;

                // Example: category Build, message Done and DurationMs 120 give "Build: Done (120
                // X)", where X is the localized millisecond short form.
                if (message.DurationMs.HasValue)
                    result = $"{result} ({message.DurationMs.Value} {Resources.TextMessageFormatter_Milliseconds_ShortForm})";
            }
            return result;
        }
    }
}
