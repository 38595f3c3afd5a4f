/*
 * Packages a workflow project as a Studio template. SetupAsync converts the project model to a
 * template, fills in its names and descriptions from the publish settings and the template data,
 * and rebuilds the NuGet file groups. It then saves the project and writes a user template json
 * into the project directory. Content is mapped under a numbered contentFiles pt folder per
 * expression language, and an existing package can be merged first so the new content takes the
 * next free index. Cleanup deletes the template json through the template kept by SetupAsync and
 * disposes the append session opened while merging.
 */
using System.IO.Abstractions;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Templates;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public sealed class TemplatePublishProcessor : ProjectPublishProcessor, IPackProcessor
    {
        private readonly ITemplateService _templateService;
        private readonly NugetPackageAppendSession.Factory _packageAppendFactory;

        private INugetPackageAppendSession _appendSession;
        private ProjectTemplate _template;

        public TemplatePublishProcessor(TemplatePublishProcessorServices services)
            : base(services.BaseServices)
        {
            _templateService = services.TemplateService;
            _packageAppendFactory = services.PackageAppendFactory;

            // The inherited forms processor is told the config carries no forms runtime data.
            _formsProcessor.ConfigHasFormsRuntimeData = false;
        }

        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            // _settings and _project, read below, come from the base class.
            await base.SetupAsync(projectModel, settings);

            _template = projectModel.ConvertToTemplate() as ProjectTemplate;
            _template.Destination = projectModel.Directory;
            _template.TemplateName = _settings.PackageName;
            _template.TemplateDescription = _settings.PackageDescription;
            _template.DefaultName = projectModel.TemplateProjectData.DefaultProjectName;
            _template.ProjectDescription = projectModel.TemplateProjectData.DefaultProjectDescription;

            // The template.json file group added here points at the file written two steps below.
            await UpdateSettings();

            SaveProject();
            _templateService.SaveUserTemplateJson(_template, projectModel.Directory);

            return _project;
        }

        /// <summary>
        /// Pairs each file under UpdatedFilesFolder with the project file at the same relative
        /// path, keeping only pairs whose project file exists. For example, with Main.xaml and
        /// New.xaml in that folder and only Main.xaml in the project, one pair results and New.xaml
        /// is ignored. A blank folder setting gives an empty list.
        /// </summary>
        private List<KeyValuePair<string, string>> GetOverridenFiles()
        {
            var overridenFiles = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrWhiteSpace(_settings.UpdatedFilesFolder))
            {
                var availableContentFiles = _fileSystem.Directory.EnumerateFiles(_settings.UpdatedFilesFolder, "*.*", System.IO.SearchOption.AllDirectories);

                foreach (var contentFile in availableContentFiles)
                {
                    var relativeContentFile = contentFile.GetPathRelativeTo(_settings.UpdatedFilesFolder);
                    var overridableFile = _fileSystem.Path.Combine(_project.ProjectDirectory, relativeContentFile);

                    if (_fileSystem.File.Exists(overridableFile))
                    {
                        overridenFiles.Add(new KeyValuePair<string, string>(contentFile, overridableFile));
                    }
                }
            }

            return overridenFiles;
        }

        private async Task UpdateSettings()
        {

            _settings.AddTag("UiPathStudioTemplate");
            var mandatoryFileGroups = _projectPackageManager.GetMandatoryFileGroups(_project, null, false, null);
            // template.json is kept out of the content groups because it gets its own group under
            // .local below.
            var excludedFiles = new List<string> { "template.json" };
            var templateLanguageIndex = 0;
            // Only the first existing package in the additional content is merged.
            var existingContentPackage = _settings.AdditionalContent.OfType<ExistingPackageAdditionalContent>().FirstOrDefault();

            if (existingContentPackage is not null)
            {
                templateLanguageIndex = await AddExistingPackageContent(templateLanguageIndex, existingContentPackage);
            }

            var updatedFiles = GetOverridenFiles();
            var hasExcludedDependencies = false;

            foreach (var fileGroup in mandatoryFileGroups)
            {
                // excludedFiles is one list shared across iterations, so exclusions gathered for
                // earlier groups carry into later ones.
                excludedFiles.AddRange(fileGroup.Exclude.Where(path => IsValidExclude(_project.ProjectDirectory, path)));
                // Overridden project files are excluded only when the group covers the whole
                // project directory with the "**" source.
                if (updatedFiles.Any() && fileGroup.BasePath.IsPathEqual(_project.ProjectDirectory) && fileGroup.Source == "**")
                {
                    excludedFiles.AddRange(updatedFiles.Select(kvp => kvp.Value));
                    hasExcludedDependencies = true;
                }

                // For example, index 1 gives the target contentFiles\any\any\pt1\ followed by the
                // template's expression language.
                _settings.NugetFileGroups.Add(new NugetFileGroup(
                    fileGroup.BasePath,
                    fileGroup.Source,
                    $@"contentFiles\any\any\pt{templateLanguageIndex}\{_template.ExpressionLanguage}",
                    excludedFiles
                    ));
            }

            // The replacement files go to the same target as the project content, taking the place
            // of the excluded originals.
            if (hasExcludedDependencies)
            {
                _settings.NugetFileGroups.Add(new NugetFileGroup(
                _settings.UpdatedFilesFolder,
                "**",
                $@"contentFiles\any\any\pt{templateLanguageIndex}\{_template.ExpressionLanguage}",
                []
                ));
            }

            _settings.NugetFileGroups.Add(new NugetFileGroup(
                    _project.ProjectDirectory,
                    "template.json",
                    $@"contentFiles\any\any\pt{templateLanguageIndex}\.local",
                    []
                    ));

            // The template package is published with no package dependencies.
            _settings.PackageDependencies = Enumerable.Empty<Package>();
        }

        /// <summary>
        /// Increments the global template index and returns the merged content from the additional packages
        /// </summary>
        private async Task<int> AddExistingPackageContent(int templateIndex, ExistingPackageAdditionalContent packageToMerge)
        {
            var packageCachePath = packageToMerge.PackagePath;
            // The session is kept in a field so Cleanup can dispose it after packaging.
            _appendSession = _packageAppendFactory(packageCachePath);

            var addedPackageResult = await _appendSession.Execute();

            // Without a merged group the index stays as passed in and nothing is added.
            if (addedPackageResult?.Group is not { } existingContent)
                return templateIndex;

            _settings.NugetFileGroups.Add(existingContent);
            addedPackageResult.Tags.ForEach(t => _settings.AddTag(t));

            // This will return the index of the template used. (e.g. C#: 0 -> Collection; VB: 1  -> Collection VB)
            return FindNextAvailableIndex(ref templateIndex, addedPackageResult);
        }

        /// <summary>
        /// When updating a package, we need to look for the first unused index in the subfolder
        /// </summary>
        private int FindNextAvailableIndex(ref int templateIndex, NugetPackageAppendResult result)
        {
            // Probes pt0, pt1 and so on in the unpacked package until a folder is missing. If pt0
            // and pt1 exist, the result is 2, which is also written back through the ref
            // parameter.
            while (true)
            {
                var subFolder = $@"contentFiles\any\any\pt{templateIndex}\{string.Empty}";
                var currentTemplateIndexPath =
                    _fileSystem.Path.Combine(result.TempUnpackDir.FullName, subFolder);

                if (!_fileSystem.Directory.Exists(currentTemplateIndexPath))
                    break;

                ++templateIndex;
            }

            return templateIndex;
        }

        /// <summary>
        /// Check that the new exclusion doesn't actually point to a file overridden by the publish order
        /// (Actually would be better to only exclude the last subfolder from the full exclude path)
        /// </summary>
        private bool IsValidExclude(string projectDirectory, string path)
        {
            try
            {
                var withoutTrailingSeparator = path.TrimEnd('*', '/');
                var fullPath = _fileSystem.Path.Combine(projectDirectory, withoutTrailingSeparator);
                var directoryInfo = _fileSystem.DirectoryInfo.FromDirectoryName(fullPath);

                // An existing directory is kept as an exclusion only when hidden. A missing path,
                // or any exception while checking, falls through and keeps the exclusion.
                if (directoryInfo.Exists)
                    return IsHidden(directoryInfo);
            }
            catch
            {
              // skip on directory not found exceptions
            }

            return true;
        }

        private static bool IsHidden(FileSystemInfoBase info) => info.Attributes.HasFlag(FileAttributes.Hidden);

        public override void Cleanup()
        {
            base.Cleanup();

            // Cleanup after packaging, template.json is added in SetupAsync
            try
            {
                // Failures are traced rather than rethrown, so the append session below is still
                // disposed.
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
