/*
 * Message that reports a job's status change, with the status text, optional project settings and
 * the foreground status.
 */
using UiPath.Ipc;

namespace UiPath.Service.Api
{
    public sealed class JobStatusChangedEventArgs : Message
    {
        public JobData Job { get; set; }
        public JobStatus Status { get; set; }
        public string StatusText { get; set; }
        public ProjectSettings? ProjectSettings { get; set; }
        public ForegroundStatus ForegroundStatus { get; set; }
    }
}
