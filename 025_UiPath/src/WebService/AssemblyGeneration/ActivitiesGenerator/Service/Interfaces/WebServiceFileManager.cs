namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using UiPath.Project.ProjectData;

    public interface IDllWriter
    {
        /// <summary>
        /// Writes the compiled assembly to the given file path.
        /// </summary>
        void WriteAssembly(string path);
    }

    public interface IWebServiceFileManager
    {
        /// <summary>
        /// Deletes the service description file kept under the project folder.
        /// </summary>
        Task RemoveServiceDocumentAsync(ProjectWebService webService, string projectFolder);
        /// <summary>
        /// Deletes the generated binaries kept under the project's local package folder.
        /// </summary>
        Task RemoveServiceBinariesAsync(ProjectWebService webService, string projectLocalFolder);

        /// <summary>
        /// Resolves stored project data into a service, with its paths taken relative to root.
        /// </summary>
        ProjectWebService LoadProjectService(ProjectWebServiceData projectData, string root);

        /// <summary>
        /// Saves service file and the compiled binary file to the appropiate the service folder.
        /// </summary>
        /// <param name="webService">webService activity data</param>
        /// <param name="projectFolder">the root project folder</param>
        /// <param name="projectLocalFolder">the projects' local package folder</param>
        /// <returns>generation status</returns>
        Task<bool> SaveServiceFilesAsync(ProjectWebService webService, string projectFolder, string projectLocalFolder, IDllWriter dllWriter);

        /// <summary>
        /// This method removes web services that were added in the Service folder in the root
        /// of the project
        /// </summary>
        void CleanWebServicesFromRoot(string projectFolder, IEnumerable<ProjectWebService> projectWebServices);

        /// <summary>
        /// This method is responsible to move web services from the corresponding
        /// service folder to the root of the project. This way they can be used through the project.
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <param name="projectLocalFolder"></param>
        /// <param name="projectWebServices"></param>
        void CopyWebServicesToRoot(string projectFolder, string projectLocalFolder, IEnumerable<ProjectWebService> projectWebServices);

        /// <summary>
        /// This method gets the local path where a web service would be located
        /// </summary>
        string GetRelativePath(string name);

        /// <summary>
        /// Determines if the web service was resolved in the project.
        /// It checks that the assembly and swagger references exist in the corresponding service folder.
        /// </summary>
        bool IsResolved(ProjectWebService webService, string projectLocalFolder);
        /// <summary>
        /// Location of the service's JSON description under the project folder, chosen by service
        /// name.
        /// </summary>
        string GetServiceJsonPath(string name, string projectFolder);
        /// <summary>
        /// Where the compiled assembly for the service lives under the local package folder.
        /// </summary>
        string GetGeneratedAssemblyPath(ProjectWebService webService, string projectLocalFolder);
    }
}
