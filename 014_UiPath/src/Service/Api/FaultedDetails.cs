/*
 * Attaches workflow fault details to an exception by storing one FaultedDetails object in
 * Exception.Data under a fixed key, where any code holding the exception can read it back.
 */
using System;

namespace UiPath.Service.Api
{
    [Serializable]
    public sealed class FaultedDetails
    {
        public string DisplayName { get; set; }
        public string ActivityId { get; set; }
        public string WorkflowFile { get; set; }
        public string ActivityFullName { get; set; }
        public string WorkflowExceptionStackTrace { get; set; }
    }

    public static class FaultedDetailsExtensions
    {
        public static FaultedDetails GetFaultedDetails(this Exception error)
        {
            // Yields null when nothing was stored under the key; a value of another type there
            // makes the cast throw InvalidCastException.
            return (FaultedDetails)error.Data["FaultedDetails"];
        }

        public static void SetFaultedDetails(this Exception error, FaultedDetails info)
        {
            error.Data["FaultedDetails"] = info;
        }
    }
}
