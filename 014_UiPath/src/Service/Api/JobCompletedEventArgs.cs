/*
 * Message that reports a finished job with its completion status, a serialized error and its
 * output arguments as one string.
 */
using System;
using UiPath.Ipc;

namespace UiPath.Service.Api
{
    public sealed class JobCompletedEventArgs : Message
    {
        public JobData Job { get; set; }
        public CompletedStatus Status { get; set; }
        public SerializedError Exception { get; set; }
        public String OutputArguments { get; set; }
    }
}
