/*
 * An IPC message asking for a job's message on a named channel. Its request timeout is set to
 * Timeout.InfiniteTimeSpan.
 */
using System;
using System.Threading;
using UiPath.Ipc;

namespace UiPath.Models;

public sealed class GetMessage : Ipc.Message
{
    public GetMessage(Guid jobId, string channelName)
    {
        JobId = jobId;
        ChannelName = channelName;
        RequestTimeout = Timeout.InfiniteTimeSpan;
    }

    public Guid JobId { get; }

    public string ChannelName { get; }
}
