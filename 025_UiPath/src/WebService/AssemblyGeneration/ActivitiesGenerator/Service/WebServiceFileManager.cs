/*
 * Keeps a project's web-service files in step. A JSON descriptor and a WSDL live under the
 * project's Services folder, and the generated assembly lives in a local folder keyed by the
 * service's unique reference, copied into the project root as Namespace.dll. File errors are
 * mostly traced and swallowed, so deletes and copies continue past failures and loading falls back
 * to data from the project. All paths go through the injected IFileSystem.
 */
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service
{
    public class WebServiceFileManager : IWebServiceFileManager
    {
        private readonly IFileSystem _fileSystem;

        public WebServiceFileManager(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Falls back to a new service built from the project data's namespace and URI when the
        /// document name is blank, the file is missing, or reading or parsing fails.
        /// </summary>
        public IProjectWebService LoadProjectService(ProjectWebServiceData projectData, string root)
        {
            ProjectWebService projectWebService = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(projectData.ServiceDocument))
                {
                    var jsonPath = _fileSystem.Path.Combine(root, projectData.ServiceDocument);
                    if (_fileSystem.File.Exists(jsonPath))
                    {
                        var json = _fileSystem.File.ReadAllText(jsonPath);
                        var jsonObj = JObject.Parse(json);
                        projectWebService = jsonObj.ToObject<ProjectWebService>();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return projectWebService ?? new ProjectWebService(projectData.Namespace, projectData.WebDocumentUri);
        }

        public Task RemoveServiceDocumentAsync(IProjectWebService webService, string projectFolder)
        {
            // Runs on the thread pool and attempts both the .wsdl and the .json named after the
            // namespace; missing files are ignored.
            return Task.Run(() =>
            {
                var servicesLocalPath = _fileSystem.Path.Combine(GetServicesPath(projectFolder), webService.Namespace);
                TryDeletePath(servicesLocalPath + ".wsdl");
                TryDeletePath(servicesLocalPath + ".json");
            });
        }

        public Task RemoveServiceBinariesAsync(IProjectWebService webService, string projectLocalFolder)
        {
            return Task.Run(() =>
            {
                // The whole per-reference folder is deleted recursively, not only the dll.
                var dllPath = GetGeneratedAssemblyFolder(webService, projectLocalFolder);
                TryDeletePath(dllPath);
            });
        }

        private void EnsureServicesFolder(string projectFolder)
        {
            if (!_fileSystem.Directory.Exists(GetServicesPath(projectFolder)))
            {
                _fileSystem.Directory.CreateDirectory(GetServicesPath(projectFolder));
            }
        }

        /// <summary>
        /// The stream is cleared once the writer owns it, so finally disposes it only when the
        /// writer was never created. FileMode.Create overwrites an existing descriptor, and errors
        /// are traced and rethrown.
        /// </summary>
        private void SaveServiceJson(IProjectWebService webService, string projectFolder)
        {
            var jsonPath = GetServiceJsonPath(webService.Namespace, projectFolder);
            Stream stream = null;
            try
            {
                stream = _fileSystem.FileStream.New(jsonPath, FileMode.Create);
                using (var jsonWriter = new StreamWriter(stream))
                {
                    jsonWriter.Write(JsonProjectParser.SerializeObject(webService));
                    jsonWriter.Flush();
                    stream = null;
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
                throw;
            }
            finally
            {
                stream?.Dispose();
            }
        }

        public string GetServiceJsonPath(string name, string projectFolder)
        {
            return _fileSystem.Path.Combine(GetServicesPath(projectFolder), name) + ".json";
        }

        public bool JsonPathExists(string path)
        {
            return _fileSystem.File.Exists(path);
        }

        public void CleanWebServicesFromRoot(string projectFolder, IEnumerable<IProjectWebService> projectWebServices)
        {
            foreach (var webService in projectWebServices)
            {
                // Removes only the copies in the project root named after each namespace; the
                // generated originals in the local folder stay.
                var path = _fileSystem.Path.Combine(projectFolder, webService.Namespace) + ".dll";
                TryDeletePath(path);
            }
        }

        public void CopyWebServicesToRoot(string projectFolder, string projectLocalFolder, IEnumerable<IProjectWebService> projectWebServices)
        {
            foreach (var webService in projectWebServices)
            {
                var dllLocalPath = GetGeneratedAssemblyPath(webService, projectLocalFolder);
                if (_fileSystem.File.Exists(dllLocalPath))
                {
                    try
                    {
                        // Overwrites an existing root copy; a failed copy is traced and the loop
                        // goes on, and services without a generated dll are skipped.
                        _fileSystem.File.Copy(dllLocalPath, _fileSystem.Path.Combine(projectFolder, webService.Namespace) + ".dll", true);
                    }
                    catch (Exception ex)
                    {
                        ex.Trace();
                    }
                }
            }
        }

        private string GetServicesPath(string projectFolder)
        {
            return _fileSystem.Path.Combine(projectFolder, "Services");
        }

        /// <summary>
        /// Deletes a directory recursively or a single file; a missing path does nothing, and
        /// errors are traced but never thrown.
        /// </summary>
        private void TryDeletePath(string path)
        {
            try
            {
                if (_fileSystem.Directory.Exists(path))
                {
                    _fileSystem.DirectoryInfo.New(path).Delete(recursive: true);
                }
                else if (_fileSystem.File.Exists(path))
                {
                    _fileSystem.FileInfo.New(path).Delete();
                }
            }
            catch (Exception ex)
            {
                ex.Trace();
            }
        }

        public Task<bool> SaveServiceFilesAsync(IProjectWebService webService, string projectFolder, string projectLocalFolder, IDllWriter dllWriter)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // The Services folder must exist before the descriptor is opened, and the dll
                    // is written only after the descriptor is saved; any failure yields false
                    // instead of an exception.
                    EnsureServicesFolder(projectFolder);
                    SaveServiceJson(webService, projectFolder);
                    await dllWriter.WriteAssembly(GetGeneratedAssemblyPath(webService, projectLocalFolder));
                    return true;
                }
                catch (Exception ex)
                {
                    ex.Trace();
                    return false;
                }
            });
        }

        /// <summary>
        /// Example: name "Svc.json" gives "Services" joined to "Svc.json" with the platform
        /// separator.
        /// </summary>
        public string GetRelativePath(string name)
        {
            return _fileSystem.Path.Combine("Services", name);
        }

        /// <summary>
        /// A service counts as resolved only while its generated dll exists in the local folder.
        /// </summary>
        public bool IsResolved(IProjectWebService webService, string projectLocalFolder)
        {
            var dllPath = GetGeneratedAssemblyPath(webService, projectLocalFolder);
            return _fileSystem.File.Exists(dllPath);
        }

        private string GetGeneratedAssemblyFolder(IProjectWebService webService, string projectLocalFolder)
        {
            return projectLocalFolder.GetWebAssemblyDirectory(webService.UniqueReference);
        }

        public string GetGeneratedAssemblyPath(IProjectWebService webService, string projectLocalFolder)
        {
            return projectLocalFolder.GetWebAssemblyPath(webService.UniqueReference, webService.Namespace);
        }

        /// <summary>
        /// Gives the same path as the instance overload, for callers holding only the reference and
        /// namespace.
        /// </summary>
        public static string GetGeneratedAssemblyPath(string webServiceUniqueReference, string webServiceNamespace, string projectLocalFolder)
        {
            return projectLocalFolder.GetWebAssemblyPath(webServiceUniqueReference, webServiceNamespace);
        }
    }
}
