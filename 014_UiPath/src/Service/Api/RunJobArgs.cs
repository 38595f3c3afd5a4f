using System.Threading;
using UiPath.Models;

namespace UiPath.Service.Api
{
    public sealed class RunJobArgs : StudioAgentMessage
    {
        public JobModel JobModel { get; }
        public bool FromStudio { get; set; }

        public RunJobArgs(JobModel jobModel)
        {
            JobModel = jobModel;

            // This is a 'start job' command, so the actual timeout should be specified in the relevant parameter, not here
            RequestTimeout = Timeout.InfiniteTimeSpan;
        }
    }

    public sealed class RunJobResult
    {
        public CompletedStatus Status { get; set; }
        public SerializedError Exception { get; set; }
        public System.Guid SuspendedId { get; set; }
        public System.Collections.Generic.IDictionary<string, object> Output { get; set; }
        public string SerializedOutput { get; set; }
        public FaultedDetails FaultedDetails { get; set; }
    }
}
