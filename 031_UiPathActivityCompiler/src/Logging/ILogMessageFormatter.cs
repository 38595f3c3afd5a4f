/*
 * Turns a workflow processor trace message into its display text.
 */
namespace UiPath.WorkflowProcessor.Common.Logging
{
    public interface ILogMessageFormatter
    {
        string GetMessage(WorkflowProcessorTraceMessage message);
    }
}
