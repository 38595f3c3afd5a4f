/*
 * Starts a program as a child process and connects to it over a named pipe. CreateProxy makes a
 * fresh pipe name from the friendly name and a new GUID. It starts the program with that name in
 * arguments the subclass formats, then builds an IpcClient on that pipe with the callback
 * registered under TCallback and returns its proxy. _process holds the process of the most recent
 * CreateProxy call, and Dispose acts on that one. The observer hears of the end of every process
 * started, through its Exited handler.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Ipc;
using UiPath.Ipc.Transport.NamedPipe;
using UiPath.Shared;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Ipc.Shared;

/// <summary>
/// Makes proxies to a service that another process serves.
/// </summary>
public interface IIpcFactory<TService, TCallback> : IDisposable where TService : class
{
    Task<TService> CreateProxy();
}

/// <summary>
/// What a factory needs to find and start the serving program.
/// </summary>
public sealed class IpcFactoryBaseServices
{
    public IpcFactoryBaseServices(IFileSystem fileSystem, IProcessService processService)
    {
        FileSystem = fileSystem;
        ProcessService = processService;
    }

    public IFileSystem FileSystem { get; }
    public IProcessService ProcessService { get; }
}

/// <summary>
/// Starts the program that serves TService (AppName, beside this one) on a new pipe whose name
/// its command line carries, connects to it with the callback contract, and tells the observer
/// when the program ends.
/// </summary>
public abstract class IpcFactoryBase<TService, TCallback> : IIpcFactory<TService, TCallback>
    where TService : class
    where TCallback : class
{
    private readonly string _friendlyName;
    private readonly IProcessObserver _processObserver;
    private readonly IpcFactoryBaseServices _services;
    private readonly TCallback _callback;
    private IProcess _process;

    protected IpcFactoryBase(string friendlyName, TCallback callback, IProcessObserver processObserver, IpcFactoryBaseServices services)
    {
        _friendlyName = friendlyName;
        _callback = callback;
        _processObserver = processObserver;
        _services = services;
    }

    protected abstract string AppName { get; }

    protected abstract string FormatArguments(string endpoint);

    public Task<TService> CreateProxy()
    {
        // The "N" format has 32 hex digits and no hyphens, so friendly name "Db" gives a name like
        // "Db_" followed by 32 hex characters, new on every call.
        var endpoint = $"{_friendlyName}_{Guid.NewGuid():N}";
        _process = StartProcess(endpoint);
        var client = new IpcClient
        {
            Transport = new NamedPipeClientTransport { PipeName = endpoint },
            Callbacks = new ContractCollection { { typeof(TCallback), _callback } }
        };
        // The proxy comes back as an already completed task; nothing here waits for the started
        // program to open its pipe.
        return Task.FromResult(client.GetProxy<TService>());
    }

    private IProcess StartProcess(string endpoint)
    {
        // Without services the real file system is used for the existence check, but the start
        // below still needs a process service and throws without one.
        var fileSystem = _services?.FileSystem ?? new FileSystem();
        var program = fileSystem.Path.Combine(AppContext.BaseDirectory, AppName);
        // If AppName exists beside this application it runs directly; otherwise "dotnet" runs the
        // .dll of the same name, quoted so a path with spaces stays one argument, e.g. "Foo.exe"
        // becomes dotnet "<base>/Foo.dll" followed by the formatted arguments.
        var startInfo = fileSystem.File.Exists(program)
            ? new ProcessStartInfo(program, FormatArguments(endpoint))
            : new ProcessStartInfo("dotnet", $"\"{Path.ChangeExtension(program, ".dll")}\" {FormatArguments(endpoint)}");
        startInfo.UseShellExecute = false;
        var process = _services?.ProcessService?.Start(startInfo)
                      ?? throw new InvalidOperationException($"{AppName} could not be started.");
        // Set so that the process raises Exited, which the handler below relies on.
        process.EnableRaisingEvents = true;
        process.Exited += (_, _) => _processObserver?.HandleProcessTerminated();
        return process;
    }

    public void Dispose()
    {
        try
        {
            // The pattern skips both a null process and one that has already ended, so only a
            // running process is killed.
            if (_process is { HasExited: false })
            {
                _process.Kill();
            }
            _process?.Dispose();
        }
        catch (Exception ex)
        {
            // A failure from Kill or Dispose, such as the process ending between the check and the
            // kill, is traced instead of leaving Dispose.
            ex.Trace(nameof(Dispose));
        }
        // Cleared even after a failure, so a second Dispose finds nothing to act on.
        _process = null;
    }
}
