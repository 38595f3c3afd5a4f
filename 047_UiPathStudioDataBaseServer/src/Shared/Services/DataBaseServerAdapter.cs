/*
 * Runs the database service in a server process reached over IPC. DataBaseIpcFactory names the
 * program and formats its endpoint argument. DataBaseServerAdapter builds a factory through the
 * delegate it was given, gets a proxy in ConnectToServer, and forwards Init and Query to it, with
 * query args as Newtonsoft JSON. ConnectToServer must run first: before it, and after the process
 * ends or Dispose, Init and Query throw.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Studio.DataBaseServer.Shared.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Studio.DataBaseServer.Shared.Services;

/// <summary>Starts the database server program (exeLocation, or the one beside this program) on an endpoint.</summary>
public sealed class DataBaseIpcFactory : IpcFactoryBase<IDataBaseServer, IDataBaseServiceCallback>
{
    private string _exeLocation;

    public DataBaseIpcFactory(string friendlyName, IDataBaseServiceCallback callback, IProcessObserver processObserver, IpcFactoryBaseServices services)
        : base(friendlyName, callback, processObserver, services)
    {
    }

    public DataBaseIpcFactory WithProgram(string exeLocation)
    {
        _exeLocation = exeLocation;
        return this;
    }

    /// <summary>
    /// Without WithProgram, or with null, the default program name is started.
    /// </summary>
    protected override string AppName => _exeLocation ?? "UiPath.Studio.DataBaseServer.exe";

    /// <summary>
    /// Example: endpoint "e1" gives the command line "--endpoint e1".
    /// </summary>
    protected override string FormatArguments(string endpoint) => $"--endpoint {endpoint}";
}

/// <summary>
/// The database service of a server program in another process (legacy projects): calls go over
/// IPC, written as the serialization mode says.
/// </summary>
public sealed class DataBaseServerAdapter : IDataBaseService, IDataBaseServiceCallback, IProcessObserver, IDisposable
{
    private readonly DataBaseSerializationMode _serializationMode;
    private readonly Func<string, IDataBaseServiceCallback, IProcessObserver, DataBaseIpcFactory> _createFactory;
    private DataBaseIpcFactory _factory;
    private IDataBaseServer _server;

    public DataBaseServerAdapter(DataBaseSerializationMode serializationMode, Func<string, IDataBaseServiceCallback, IProcessObserver, DataBaseIpcFactory> createFactory)
    {
        _serializationMode = serializationMode;
        _createFactory = createFactory;
    }

    /// <summary>
    /// Goes false when the process ends or the adapter is disposed, since both clear _server.
    /// </summary>
    public bool IsAvailble => _server != null;

    public async Task ConnectToServer(string endpoint, string clientName, bool startServer, string exeLocation = null)
    {
        if (!startServer)
        {
            // Passing false for startServer always throws; only starting a new server is
            // supported.
            throw new NotSupportedException("The database server is started by its client.");
        }

        // The adapter is passed as both callback and process observer, so HandleProcessTerminated
        // reaches it. The name joins client and endpoint: client "c" and endpoint "e" give "c_e".
        _factory = _createFactory($"{clientName}_{endpoint}", this, this).WithProgram(exeLocation);
        _server = await _factory.CreateProxy();
    }

    public Task Init(DataBaseServerInitArgs args, DataBaseServiceCallArgs callArgs) => Server.Init(args);

    public async Task Query<TArgs, TResult>(TArgs args, DataBaseServiceCallArgs<TResult> callArgs) where TArgs : QueryArgs<TResult>
    {
        // The server picks the query by the args type's short name, so that name must match on
        // both sides. Cancellation is checked only after the reply returns, not during the call.
        var json = await Server.Query(typeof(TArgs).Name, JsonConvert.SerializeObject(args));
        callArgs?.CancellationToken.ThrowIfCancellationRequested();
        // All results arrive as a single chunk; a JSON null reply gives an empty chunk.
        callArgs?.OnResultChunkReceived?.Invoke(JsonConvert.DeserializeObject<List<TResult>>(json) ?? []);
    }

    public Task Close() => _server?.Close() ?? Task.CompletedTask;

    public void HandleProcessTerminated()
    {
        // Runs when the server process ends; afterwards IsAvailble is false, and Init and Query
        // throw.
        _server = null;
    }

    public void Dispose()
    {
        _server = null;
        _factory?.Dispose();
    }

    /// <summary>
    /// Throws rather than returning null, so Init and Query fail with a clear message when there is
    /// no server.
    /// </summary>
    private IDataBaseServer Server => _server ?? throw new InvalidOperationException("The database server is not connected.");
}
