/*
 * Immutable IPC message that pairs a job's Guid with the JobCommand to apply; the constructor sets
 * both values.
 */
using System;
using UiPath.Ipc;

namespace UiPath.Service.Api
{
    public sealed class JobCommandParameters : Message
    {
        public Guid JobIdentifier { get; }
        public JobCommand JobCommand { get; }

        public JobCommandParameters(Guid jobIdentifier, JobCommand jobCommand)
        {
            JobIdentifier = jobIdentifier;
            JobCommand = jobCommand;
        }
    }
}
