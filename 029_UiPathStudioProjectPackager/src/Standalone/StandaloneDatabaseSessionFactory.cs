/*
 * Keeps one database session open at a time and exposes its query service. BeginSession always
 * ends the previous session, then opens an out-of-process server connection for legacy projects or
 * an in-process local session otherwise, and stores the result in QueryService. The cleanup
 * delegate field records how to close whatever was opened. EndSesssion clears QueryService, runs
 * the cleanup, traces any error, and resets the cleanup to a no-op, so ending twice closes nothing
 * twice.
 */
using System.IO.Abstractions;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Ipc.Shared;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Standalone;

public sealed class StandaloneDatabaseSessionFactory : IPackagerDatabaseSessionFactory
{
    private readonly Func<IAssemblyLoader, ILocalDatabaseSession> _createLocalSession;
    private readonly IFileSystem _fileSystem;
    private readonly IProcessService _processService;
    /// <summary>
    /// Starts as a no-op so EndSesssion works before any session has begun.
    /// </summary>
    private Func<Task> _cleanupActiveSession = () => Task.CompletedTask;

    public StandaloneDatabaseSessionFactory(IFileSystem fileSystem,
                                            IProcessService processService,
                                            Func<IAssemblyLoader, ILocalDatabaseSession> createLocalSession)
    {
        _fileSystem = fileSystem;
        _processService = processService;
        _createLocalSession = createLocalSession;
    }

    public string Endpoint { get; private set; }
    public IDataBaseQueryService QueryService { get; private set; }

    public async Task EndSesssion()
    {
        // Cleared first, so readers get null during and after teardown rather than a closing
        // service.
        QueryService = null;
        try
        {
            await _cleanupActiveSession();
        }
        catch (Exception e)
        {
            Exception ex = e;
            ex.Trace();
        }
        finally
        {
            // Reset even when cleanup threw, so a failed close is not run again.
            _cleanupActiveSession = () => Task.CompletedTask;
        }
    }

    public async Task BeginSession(IAssemblyLoader assemblyLoader,
                                   TargetFramework targetFramework,
                                   string[] assemblies,
                                   string projectFolder,
                                   string clientName,
                                   string exeLocation = null)
    {
        // Closes any earlier session so only one stays active.
        await EndSesssion();

        IDataBaseService dbService;
        if (targetFramework == TargetFramework.Legacy)
        {
            dbService = await CreateDataBaseServiceForLegacyProject(assemblies, projectFolder, clientName, exeLocation);
        }
        else
        {
            ILocalDatabaseSession session = _createLocalSession(assemblyLoader);
            // Recorded before creation is awaited, so if CreateLocalDatabaseService throws, the
            // next EndSesssion still disposes the session.
            _cleanupActiveSession = async () => await session.DisposeAsync();
            dbService = await session.CreateLocalDatabaseService(projectFolder, assemblies);
        }

        // Set only after creation succeeds; if it throws, QueryService stays null from the
        // EndSesssion above.
        QueryService = dbService;
    }

    private async Task<IDataBaseService> CreateDataBaseServiceForLegacyProject(string[] assemblies, string projectFolder, string clientName, string exeLocation)
    {
        IpcFactoryBaseServices ipcFactoryBaseServices = new IpcFactoryBaseServices(_fileSystem, _processService);
        // A new endpoint is made for each legacy session and stays readable afterwards; non-legacy
        // sessions leave it unchanged.
        Endpoint = Guid.NewGuid()
                       .ToString();
        // Each IPC factory the adapter asks for shares one set of base services built from the
        // injected file system and process service.
        DataBaseServerAdapter adapter = new DataBaseServerAdapter(DataBaseSerializationMode.Newtonsoft,
            (friendlyName, callback, processObserver) =>
                new DataBaseIpcFactory(friendlyName, callback, processObserver, ipcFactoryBaseServices));
        await adapter.ConnectToServer(Endpoint, clientName, true, exeLocation);
        await adapter.Init(new DataBaseServerInitArgs { Assemblies = assemblies, ProjectFolder = projectFolder },
                           new DataBaseServiceCallArgs());
        // The cleanup closes the connection before disposing the adapter.
        _cleanupActiveSession = async () =>
        {
            await adapter.Close();
            adapter.Dispose();
        };

        return adapter;
    }
}
