using System.Diagnostics;

namespace UiPath.WorkflowProcessor.Common.Logging
{
    /// <summary>
    /// What a processing step needs of its logging scope: writing to the scope's log.
    /// </summary>
    public interface ILoggingScope
    {
        void WriteLine(string message, string category = null, TraceEventType evType = TraceEventType.Information);

        void WriteError(string message, string category = null);
    }
}
