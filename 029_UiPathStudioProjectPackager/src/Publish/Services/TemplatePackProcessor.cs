/*
 * Turns a project into a template package. After the base setup, it converts the project model to
 * a ProjectTemplate and fills the template's names and descriptions from the publish settings and
 * template data. It then rewrites the publish settings with template tags, content file groups and
 * no package dependencies. File groups target contentFiles\any\any\pt{index}\{expression
 * language}, and template.json goes to a .local folder under the same index. When an existing
 * package is merged in, its content is added first and the index moves past folders it already
 * occupies. Cleanup deletes the user template JSON and disposes the append session.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using NuGet.Versioning;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Shared;
using UiPath.Studio.Workflow.Shared.Project.Templates;
using UiPath.NuGet;
using UiPath.Shared;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class TemplatePackProcessor : ProjectPackProcessor, IPackProcessor
    {
        private readonly ITemplateService _templateService;
        private readonly NugetPackageAppendSession.Factory _packageAppendFactory;
        /// <summary>
        /// Set only when an existing package is merged in; disposed in Cleanup.
        /// </summary>
        private INugetPackageAppendSession _appendSession;
        private ProjectTemplate _template;

        public TemplatePackProcessor(TemplatePackProcessorServices services) : base(services.BaseServices)
        {
            _templateService = services.TemplateService;
            _packageAppendFactory = services.PackageAppendFactory;
            // Template packages are configured to carry no forms runtime data.
            _formsProcessor.ConfigHasFormsRuntimeData = false;
        }

        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            // The base setup runs first, because _settings and _project are read only after it.
            await base.SetupAsync(projectModel, settings);

            _template = projectModel.ConvertToTemplate() as ProjectTemplate;
            _template.Destination = projectModel.Directory;
            _template.TemplateName = _settings.PackageName;
            _template.TemplateDescription = _settings.PackageDescription;
            _template.DefaultName = projectModel.TemplateProjectData.DefaultProjectName;
            _template.ProjectDescription = projectModel.TemplateProjectData.DefaultProjectDescription;
            _template.SourceProjectName = projectModel.TemplateProjectData.SourceProjectName;

            // Settings are updated before the project is saved and the template JSON is written.
            // The tags and file groups are therefore in place when SetupAsync returns.
            await UpdateSettings(projectModel.OutputType);

            SaveProject();

            _templateService.SaveUserTemplateJson(_template, projectModel.Directory);

            return _project;
        }

        /// <summary>
        /// Pairs each file found recursively under UpdatedFilesFolder with the project file at the
        /// same relative path, keeping only pairs whose project file exists. The key is the updated
        /// path and the value is the project path. For example, UpdatedFilesFolder\Main.xaml pairs
        /// with ProjectDirectory\Main.xaml. The list is empty when the folder setting is blank.
        /// </summary>
        private List<KeyValuePair<string, string>> GetOverridenFiles()
        {
            var matches = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrWhiteSpace(_settings.UpdatedFilesFolder))
            {
                var filesInModifiedFolder = _fileSystem.Directory
                    .EnumerateFiles(_settings.UpdatedFilesFolder, "*.*", System.IO.SearchOption.AllDirectories);

                foreach (var updatedPath in filesInModifiedFolder)
                {
                    var updatedRelativePath = updatedPath.GetPathRelativeTo(_settings.UpdatedFilesFolder);
                    var projectPath = _fileSystem.Path.Combine(_project.ProjectDirectory, updatedRelativePath);

                    if (_fileSystem.File.Exists(projectPath))
                    {
                        matches.Add(new KeyValuePair<string, string>(updatedPath, projectPath));
                    }
                }
            }

            return matches;
        }

        private async Task UpdateSettings(OutputType outputType)
        {
            _settings.AddTag("UiPathStudioTemplate");
            if (outputType == OutputType.TestAutomationProcess)
                _settings.AddTag("UiPathStudioTestAutomationTemplate");
            var projectMandatoryFiles = _projectPackageManager
                .GetMandatoryFileGroups(_project, null, false, null);

            // template.json is excluded from the project groups because it gets its own group
            // under .local below. The list also gathers the excludes of each group in turn.
            var excludedFiles = new List<string> {"template.json"};
            var templateIndex = 0;
            var existingTemplate = _settings.AdditionalContent
                .OfType<ExistingPackageAdditionalContent>()
                .FirstOrDefault();
            if (existingTemplate != null)
            {
                // A merged package takes the lowest pt folders, so the project's own content moves
                // to the first free index.
                templateIndex = await AddExistingPackageContent(templateIndex, existingTemplate);
            }

            var includesModified = false;
            var overridenFiles = GetOverridenFiles();
            foreach (var mandatoryFileGroup in projectMandatoryFiles)
            {
                excludedFiles.AddRange(mandatoryFileGroup.Exclude.Where(path => this.IsValidExclude(this._project.ProjectDirectory, path)));
                // Only a group that packs the whole project directory with the ** pattern has the
                // overridden project files excluded. The copies from UpdatedFilesFolder are added
                // to the same target after the loop.
                if (overridenFiles.Any() && mandatoryFileGroup.BasePath.IsPathEqual(_project.ProjectDirectory) && mandatoryFileGroup.Source == "**")
                {
                    excludedFiles.AddRange(overridenFiles.Select(kvp => kvp.Value));
                    includesModified = true;
                }
                _settings.NugetFileGroups.Add(new Project.NugetFileGroup(mandatoryFileGroup.BasePath, mandatoryFileGroup.Source, $"contentFiles\\any\\any\\pt{templateIndex}\\{_template.ExpressionLanguage}", excludedFiles));
            }

            // Packs all of UpdatedFilesFolder into the project's content folder in place of the
            // excluded originals.
            if (includesModified)
            {
                _settings.NugetFileGroups.Add(new Project.NugetFileGroup(_settings.UpdatedFilesFolder, "**", $"contentFiles\\any\\any\\pt{templateIndex}\\{_template.ExpressionLanguage}", Enumerable.Empty<string>()));
            }

            // template.json goes to a .local folder beside the content folder for the same index.
            _settings.NugetFileGroups.Add(new Project.NugetFileGroup(_project.ProjectDirectory, "template.json",
                $"contentFiles\\any\\any\\pt{templateIndex}\\.local", Enumerable.Empty<string>()));
            // Template packages are published with no package dependencies.
            _settings.PackageDependencies = Enumerable.Empty<NuGet.Package>();
        }

        private async Task<int> AddExistingPackageContent(int templateIndex, ExistingPackageAdditionalContent packageToMerge)
        {
            var packagePath = packageToMerge.PackagePath;
            _appendSession = _packageAppendFactory(packagePath);
            var result = await _appendSession.Execute();
            // When the append session yields no file group, nothing is merged and the index is
            // returned unchanged.
            if (result?.Group is not { } nugetFileGroup)
            {
                return templateIndex;
            }

            _settings.NugetFileGroups.Add(nugetFileGroup);
            // Tags carried by the merged package are copied onto this package.
            result.Tags.ForEach(t => _settings.AddTag(t));
            return FindNextAvailableIndex(ref templateIndex, result);
        }

        /// <summary>
        /// Counts upward from templateIndex until contentFiles\any\any\pt{n}\ is absent from the
        /// unpacked package. For example, if pt0 and pt1 exist, the method returns 2.
        /// </summary>
        private int FindNextAvailableIndex(ref int templateIndex, NugetPackageAppendResult result)
        {
            while (true)
            {
                var candidateFolder = $"contentFiles\\any\\any\\pt{templateIndex}\\{string.Empty}";
                var tempUnpackDir = _fileSystem.Path.Combine(result.TempUnpackDir.FullName, candidateFolder);
                if (!_fileSystem.Directory.Exists(tempUnpackDir))
                {
                    break;
                }

                templateIndex += 1;
            }

            return templateIndex;
        }

        /// <summary>
        /// Decides whether an exclude path is applied. Trailing * and / are trimmed and the rest is
        /// joined to the project directory. An existing directory is excluded only if it is hidden,
        /// while a missing directory or any exception keeps the exclude. For example,
        /// .local\.settings\** becomes ProjectDirectory\.local\.settings\, which is excluded only
        /// if that folder is hidden.
        /// </summary>
        private bool IsValidExclude(string projectDirectory, string path)
        {
            /// Template could inlcude settings aka GlobalSettings
            /// *exclude* is specifying paths to files which we want to exclude from project files. It's specific to UPP, so exclude could look like: `.local\.settings\**`
            try
            {
                var combine = _fileSystem.Path.Combine(projectDirectory, path.TrimEnd('*', '/'));
                var info = _fileSystem.DirectoryInfo.New(combine);
                if (info.Exists)
                {
                    return IsHidden(info);
                }
            }
            catch
            { }

            return true;
        }

        private static bool IsHidden(IFileSystemInfo info)
            => info.Attributes.HasFlag(System.IO.FileAttributes.Hidden);

        public override void Cleanup()
        {
            base.Cleanup();
            // Errors from the deletion are traced and swallowed, so the append session is still
            // disposed.
            try
            {
                _templateService.DeleteUserTemplateJson(_template.Destination);
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            _appendSession?.Dispose();
        }
    }
}
