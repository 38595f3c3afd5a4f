/*
 * Collects a project's forms into a repository, generates forms runtime info for the project
 * directory and, when any forms exist, tags the publish settings with UiPathForms. The runtime
 * info is saved into that directory only when ConfigHasFormsRuntimeData is also true, and the
 * caller then gets a disposable that deletes the saved file again; otherwise SetupAsync returns
 * null. The processor is registered as a singleton, so its repository and flag are shared by every
 * resolution.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.App.Dispose;
using UiPath.Studio.Contracts;
using UiPath.Studio.Forms.Contracts;
using UiPath.Studio.Forms.Shared;
using UiPath.Studio.Forms.Shared.Services;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using System.IO.Abstractions;
using UiPath.Studio.Forms.Shared.Services.Interfaces;
using UiPath.Studio.Forms.Shared.Services.FormsInfoGenerator;
using UiPath.Studio.Shared.Extensions;
using UiPath.Shared;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Processors
{
    internal sealed class FormsPublishProcessor : IFormsPublishProcessor
    {
        private readonly IFileSystem _fileSystem;
        private readonly IFormsRepository _formsRepository;
        private readonly IFormsRuntimeInfoGeneratorService _runtimeInfoGenerator;

        /// <summary>
        /// Defaults to true, so runtime info is saved unless a caller turns the flag off before
        /// calling SetupAsync.
        /// </summary>
        public bool ConfigHasFormsRuntimeData { get; set; } = true;

        public FormsPublishProcessor(
            FormsFolderSource.Factory folderScannerFactory,
            IFormsRuntimeInfoGeneratorService runtimeInfoGenerator,
            IFileSystem fileSystem)
        {
            _formsRepository = new FormsRepositoryService(folderScannerFactory, false);
            _runtimeInfoGenerator = runtimeInfoGenerator;
            _fileSystem = fileSystem;
        }

        public async Task<IDisposable> SetupAsync(IWorkflowProjectModel workflowProject, ProjectPublishSettings settings)
        {
            // The project folder must be added before Generate runs, because Generate reads from
            // this same repository.
            _formsRepository.AddProjectFolder(workflowProject, _fileSystem);

            var targetFolder = workflowProject.Directory;

            var formsRuntimeInfo = _runtimeInfoGenerator.Generate(_formsRepository, targetFolder);

            if (!formsRuntimeInfo.HasForms())
                return null; // no forms to generate runtime info for, no need to do anything

            // always add the tag if forms are present, regardless of ConfigHasFormsRuntimeData value
            settings.AddTag("UiPathForms");

            if (!ConfigHasFormsRuntimeData)
                return null;

            // The file is written into the project directory itself, which is why the cleanup
            // below removes it once the caller disposes the result.
            _runtimeInfoGenerator.Save(targetFolder, formsRuntimeInfo);

            // Cleanup temp generated files
            return new DisposableAction(() =>
            {
                TryDeleteGeneratedFile(_fileSystem, _runtimeInfoGenerator.GetFormsRuntimeFilePath(targetFolder));
            });
        }

        internal static void RegisterFormsTypes(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IFormsPublishProcessor, FormsPublishProcessor>(RegistrationType.Singleton);
            ServiceRegistry.RegisterServices(serviceLocator);
        }

        private static void TryDeleteGeneratedFile(IFileSystem fileSystem, string filePath)
        {
            try
            {
                // Any failure to delete is traced and swallowed, so running the cleanup never
                // throws from here.
                fileSystem.File.Delete(filePath);
            }
            catch (Exception exception)
            {
                exception.Trace();
            }
        }
    }
}
