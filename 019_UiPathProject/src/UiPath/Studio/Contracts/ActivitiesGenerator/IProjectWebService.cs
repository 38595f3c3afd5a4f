/*
 * Describes project web services and the file work around them. IProjectWebService is a loaded
 * service, and IWebServiceFileManager loads one from ProjectWebServiceData and a root folder. It
 * saves a service's files and generated binaries through an IDllWriter, removes them, and copies
 * or cleans services in the project root.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Project.ProjectData;

namespace UiPath.Studio.Contracts.ActivitiesGenerator
{
    /// <summary>
    /// Members number by position: Soap = 0, Swagger = 1, Postman = 2, so removing Soap would
    /// renumber the others.
    /// </summary>
    public enum WebServiceType
    {
        /// <summary>
        /// not supported anymore
        /// </summary>
        Soap,
        Swagger,
        Postman
    }

    public interface IProjectWebService
    {
        string Namespace { get; }
        string WebDocumentUri { get; }
        /// <summary>
        /// Nullable, so a service may have no known type.
        /// </summary>
        WebServiceType? ServiceType { get; }
        List<string> Operations { get; }
        string RawDocument { get; }
        bool LinkedResources { get; }
        int Version { get; }
        string UniqueReference { get; }
    }

    public interface IWebServiceFileManager
    {
        Task RemoveServiceDocumentAsync(IProjectWebService webService, string projectFolder);

        Task RemoveServiceBinariesAsync(IProjectWebService webService, string projectLocalFolder);

        IProjectWebService LoadProjectService(ProjectWebServiceData projectData, string root);

        /// <summary>
        /// Needs both the project folder and its local folder, plus a writer for the generated
        /// assembly; the bool reports how the save went.
        /// </summary>
        Task<bool> SaveServiceFilesAsync(IProjectWebService webService, string projectFolder, string projectLocalFolder, IDllWriter dllWriter);

        void CleanWebServicesFromRoot(string projectFolder, IEnumerable<IProjectWebService> projectWebServices);

        void CopyWebServicesToRoot(string projectFolder, string projectLocalFolder, IEnumerable<IProjectWebService> projectWebServices);

        string GetRelativePath(string name);

        bool IsResolved(IProjectWebService webService, string projectLocalFolder);

        string GetServiceJsonPath(string name, string projectFolder);

        bool JsonPathExists(string path);

        string GetGeneratedAssemblyPath(IProjectWebService webService, string projectLocalFolder);
    }
}
