/*
 * Adds events and disposal to the client operations, so subscribers are told of job completion,
 * job status, orchestrator status, process list changes and service unavailability.
 */
using System;
using UiPath.Ipc;

namespace UiPath.Service.Api
{
    public interface IRobotProxy : IClientOperations, IDisposable
    {
        event EventHandler<JobCompletedEventArgs> JobCompleted;
        event EventHandler<JobStatusChangedEventArgs> JobStatusChanged;
        event EventHandler<OrchestratorStatusChangedEventArgs> OrchestratorStatusChanged;
        event EventHandler<EventArgs> ServiceUnavailable;
        event EventHandler<ProcessListChangedEventArgs> ProcessListChanged;
    }
}
