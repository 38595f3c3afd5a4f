/*
 * Asynchronously disposable session that creates a database service for a project folder and its
 * assemblies.
 */
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.ProjectPackager.Standalone;


public interface ILocalDatabaseSession : IAsyncDisposable
{
    Task<IDataBaseService> CreateLocalDatabaseService(string projectFolder, string[] assemblies);
}
