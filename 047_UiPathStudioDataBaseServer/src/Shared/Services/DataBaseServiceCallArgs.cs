using System;
using System.Collections.Generic;
using System.Threading;

namespace UiPath.Studio.DataBaseServer.Shared.Services;

/// <summary>How a call to the database service runs: its cancellation.</summary>
public class DataBaseServiceCallArgs
{
    public CancellationToken CancellationToken { get; set; }
}

/// <summary>A query call: its cancellation and where each chunk of results goes.</summary>
public class DataBaseServiceCallArgs<TResult> : DataBaseServiceCallArgs
{
    public Action<IReadOnlyCollection<TResult>> OnResultChunkReceived { get; set; }
}
