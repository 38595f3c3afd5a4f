/*
 * Starts a database server reached over IPC and returns a connected, initialized adapter. Each
 * call creates a fresh GUID endpoint, connects to the server with Newtonsoft serialization, then
 * initializes it with the given assemblies and project folder.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.DataBaseServer.Shared.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Ipc.Shared;

namespace UiPath.Studio.ProjectPackager.Standalone
{
	public sealed class DbServerFactory : IDbServerFactory
	{
		private readonly IFileSystem _fileSystem;
		private readonly IProcessService _processService;

		public DbServerFactory(IFileSystem fileSystem, IProcessService processService)
		{
			_fileSystem = fileSystem;
			_processService = processService;
		}

		public string Endpoint { get; private set; }

		public async Task<IDataBaseService> StartNewDbServer(string[] assemblies, string projectFolder, string clientName, string exeLocation = null)
		{
			var ipcFactoryBaseServices = new IpcFactoryBaseServices(_fileSystem, _processService);
						
			// Overwritten on every call and set before connecting, so it holds the latest
			// attempt's endpoint even if that start fails.
			Endpoint = Guid.NewGuid().ToString();

			var adapter = new DataBaseServerAdapter(DataBaseSerializationMode.Newtonsoft, (friendlyName, callback, processObserver) => new DataBaseIpcFactory(friendlyName, callback, processObserver, ipcFactoryBaseServices));
			try
			{
				// Connect must succeed before Init; Init sends the assemblies and project folder.
				await adapter.ConnectToServer(Endpoint, clientName, true, exeLocation);
				await adapter.Init(new DataBaseServerInitArgs { Assemblies = assemblies, ProjectFolder = projectFolder }, new DataBaseServiceCallArgs());
			}
			catch
			{
				// Dispose the partly started adapter before rethrowing, so callers get either a
				// working adapter or an exception.
				adapter.Dispose();
				throw;
			}

			// The caller owns the returned adapter and its disposal.
			return adapter;
		}
	}
}
