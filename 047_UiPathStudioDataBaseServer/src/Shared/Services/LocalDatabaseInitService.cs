/*
 * Starts the in-process database service and hands it its project. Start must come first: it
 * requires EnableServer to be false, builds the service through the IPC factory with a locator
 * from the locator factory, and keeps it as Adapter. SetProjectData then passes the project folder
 * and assemblies to the service's Init.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;

namespace UiPath.Studio.DataBaseServer.Shared.Services;

/// <summary>The project a database session serves: its folder and the assemblies its workflows use.</summary>
public sealed class DbProjectDataArgs
{
    /// <summary>
    /// The arrays are kept as given, not copied.
    /// </summary>
    public DbProjectDataArgs(string projectFolder, string[] assemblies)
    {
        ProjectFolder = projectFolder;
        Assemblies = assemblies;
    }

    public string ProjectFolder { get; }
    public string[] Assemblies { get; }
}

/// <summary>
/// Starts a database service in this process and tells it its project. With EnableServer it would also
/// serve other processes; this build serves none.
/// </summary>
public interface ILocalDataBaseInitService : IAsyncDisposable
{
    bool EnableServer { get; set; }
    IDataBaseService Adapter { get; }
    Task Start();
    Task SetProjectData(DbProjectDataArgs args);
}

public sealed class LocalDatabaseInitService : ILocalDataBaseInitService
{
    /// <summary>
    /// Creates the service from the two factories given at call time.
    /// </summary>
    public delegate ILocalDataBaseInitService Factory(Func<IServiceLocator> serviceLocatorFactory, Func<IDataBaseServiceCallback> callbackFactory);

    private readonly Func<IServiceLocator> _serviceLocatorFactory;
    private readonly ILocalDataBaseIpcFactory _ipcFactory;

    public LocalDatabaseInitService(Func<IServiceLocator> serviceLocatorFactory, Func<IDataBaseServiceCallback> callbackFactory, ILocalDataBaseIpcFactory ipcFactory)
    {
        _serviceLocatorFactory = serviceLocatorFactory;
        _ipcFactory = ipcFactory;
    }

    /// <summary>
    /// Defaults to true, so a caller must set it to false before Start, or Start throws.
    /// </summary>
    public bool EnableServer { get; set; } = true;

    public IDataBaseService Adapter { get; private set; }

    public async Task Start()
    {
        if (EnableServer)
        {
            // Adapter stays null here, so a later SetProjectData throws as well.
            throw new NotSupportedException("This build runs the database service in process only.");
        }

        // The locator factory is called on each Start, so each start gets its own locator from it.
        Adapter = await _ipcFactory.CreateProxy(_serviceLocatorFactory());
    }

    public Task SetProjectData(DbProjectDataArgs args)
    {
        // Adapter is null until Start has succeeded, and again after disposal.
        if (Adapter == null)
        {
            throw new InvalidOperationException("The database service is not started.");
        }

        // Passes a default call args with no cancellation token, so this Init cannot be cancelled
        // from here.
        return Adapter.Init(new DataBaseServerInitArgs { ProjectFolder = args.ProjectFolder, Assemblies = args.Assemblies }, new DataBaseServiceCallArgs());
    }

    public ValueTask DisposeAsync()
    {
        // Clearing Adapter makes SetProjectData throw after disposal. The IPC factory is disposed
        // even if Start never ran.
        Adapter = null;
        _ipcFactory.Dispose();
        return ValueTask.CompletedTask;
    }
}
