/*
 * Contract for a database session. BeginSession starts it for a target framework, a set of
 * assemblies and a project folder, QueryService exposes queries, and EndSesssion ends the session.
 */
using UiPath.Shared;
using UiPath.Studio.DataBaseServer.Services.Interfaces;
using UiPath.Studio.DataBaseServer.Shared.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    public interface IPackagerDatabaseSessionFactory
    {
        IDataBaseQueryService QueryService { get; }

        Task BeginSession(IAssemblyLoader assemblyLoader, TargetFramework targetFramework, string[] assemblies, string projectFolder, string clientName, string? exeLocation = null);

        Task EndSesssion();
    }
}
