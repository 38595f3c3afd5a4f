/*
 * Contract for starting a database server for a project; Endpoint exposes the endpoint string that
 * the factory chose when starting the server.
 */
using System.Threading.Tasks;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
	public interface IDbServerFactory
	{
		string Endpoint { get; }

		Task<IDataBaseService> StartNewDbServer(string[] assemblies, string projectFolder, string clientName, string exeLocation = null);
	}
}
