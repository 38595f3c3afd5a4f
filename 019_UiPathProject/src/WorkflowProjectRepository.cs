/*
 * Creates, reads, locates and saves project.json files and their companion files through an
 * injected file-system abstraction. Reading upgrades the stored JSON to the latest schema and
 * wraps it in a project object. It then attaches design.json from the .project subfolder, lets
 * non-empty values in project.uiproj override name, description and AppId, and last falls back to
 * an AppId taken from a .uiapp file. Saving writes project.json unconditionally, but design.json
 * and project.uiproj are rewritten only when their content changed and the existing file is not
 * read-only. Lookup climbs from a start path toward the root to find project.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UiPath.NuGet;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using System.Diagnostics;
using UiPath.Project.LocalizationResources;
using UiPath.Shared;

namespace UiPath.Project
{
    public class WorkflowProjectRepository : IWorkflowProjectRepository, IReadWorkflowProject
    {
        /// <summary>
        /// Every disk read and write in the class goes through this; a null constructor argument
        /// falls back to FileSystemService.
        /// </summary>
        private readonly IFileSystemService _fileSystem;
        /// <summary>
        /// Turns project.json text of any stored schema into LatestProjectData and reports whether
        /// activities were migrated.
        /// </summary>
        private readonly WorkflowDataUpgrade _workflowDataUpgrade;

        public WorkflowProjectRepository(IFileSystemService fileSystem = null)
        {
            _fileSystem = fileSystem ?? new FileSystemService();
            _workflowDataUpgrade = new WorkflowDataUpgrade();
        }

        /// <summary>
        /// Fails when project.json already exists in the target folder; because the method is
        /// async, the NotSupportedException surfaces through the returned task. The folder is
        /// created and the project is built and saved on a thread-pool task.
        /// </summary>
        public async Task<WorkflowProject> CreateNewJson(CreateNewJsonArgs args, CancellationToken cancellationToken = default)
        {
            var projectFilePath = Path.Combine(args.FolderPath, WorkflowProjectConstants.ProjectFileName);
            if (_fileSystem.FileExists(projectFilePath))
            {
                throw new System.NotSupportedException(ExceptionMessages.ProjectFileAlreadyExists);
            }

            // Set before the task starts, so CreateNewProject always sees a description, falling
            // back to the localized default.
            args.Description = args.Description ?? strings.WorkflowProjectFactory_Default_Description;

            return await Task.Run(() =>
            {
                _fileSystem.CreateDirectory(args.FolderPath);

                //Get project name from the folder
                var projectName = new DirectoryInfo(args.FolderPath).Name;

                var newProject = CreateNewProject(args, projectName, projectFilePath);

                Save(newProject);

                return newProject;
            });
        }

        /// <summary>
        /// Builds the project in memory only, and nothing is written until Save, although a
        /// template design.json may be read. Fixed choices: latest schema, empty sorted
        /// dependencies, MustRestoreAllDependencies and ModernBehavior true, and NativeXAML
        /// serialization unless the target is Legacy.
        /// </summary>
        public WorkflowProject CreateNewProject(CreateNewJsonArgs args, string projectName, string projectFilePath)
        {
            var projectData = new LatestProjectData
            {
                Name = projectName,
                Description = args.Description,
                ProjectVersion = new ProjectVersion(),
                SchemaVersion = LatestProjectData.LatestSchemaVersion,
                StudioVersion = WorkflowProjectDefaults.GetStudioVersion(),
                Dependencies = new SortedDictionary<string, string>(),
                RuntimeOptions = new RuntimeOptions
                {
                    ExceptionHandlerWorkflow = args.ExceptionHandlerWorkflow,
                    SupportsPersistence = args.SupportsPersistence,
                    AutoDispose = args.AutoDispose,
                    RequiresUserInteraction = args.RequiresUserInteraction,
                    IsPausable = args.IsPausable,
                    IsAttended = args.IsAttended,
                    ReadyForPiP = args.ReadyForPiP,
                    StartsInPiP = args.StartsInPiP,
                    MustRestoreAllDependencies = true,
                    PipType = args.PipType,
                    WorkflowSerialization = args.TargetFramework == TargetFramework.Legacy ? WorkflowSerialization.XAML : WorkflowSerialization.NativeXAML,
                },
                ExpressionLanguage = args.ExpressionLanguage,
                DesignOptions = new DesignOptions(args.FilesMetadata ?? new List<ProjectFileInfo>())
                {
                    ProjectProfile = args.DesignerType,
                    OutputType = args.OutputType,
                    ModernBehavior = true,
                    SaveToCloud = args.SaveToCloud
                },
                IsTemplate = args.IsTemplate,
                TargetFramework = args.TargetFramework,
                AutomationHubIdeaUrl = args.AutomationHubIdeaUrl
            };

            projectData.PublishData.IconUrl = args.PackageIconUrl;
            // Only the file name of Main is kept, so "Flows/Start.xaml" is stored as "Start.xaml";
            // a null Main falls back to the default Process workflow.
            projectData.Main = Path.GetFileName(args.Main ?? WorkflowProjectDefaults.GetDefaultWorkflow(OutputType.Process));
            // Null entry points and entity stores become empty lists.
            projectData.EntryPoints = args.EntryPoints ?? new List<EntryPoint>();
            projectData.EntitiesStores = args.EntitiesStores ?? new List<ProjectEntitiesStoreData>();
            return CreateProject(projectFilePath, projectData, args);
        }

        /// <summary>
        /// A null args leaves the design data at its defaults; the design file path is always
        /// derived from projectFilePath.
        /// </summary>
        internal WorkflowProject CreateProject(string projectFilePath, LatestProjectData projectData, CreateNewJsonArgs args = null)
        {
            return new WorkflowProject
            {
                ProjectData = projectData,
                FilePath = projectFilePath,
                DesignData = CreateProjectDesignData(projectFilePath, args),
                LocalDataDirectory = projectFilePath.GetLocalDirectory()
            };
        }

        public IWorkflowProject OpenProjectFromPath(string projectPath) =>
            OpenProjectFromText(_fileSystem.ReadAllText(projectPath), projectPath);

        /// <summary>
        /// With ignoreOutputType true, the default, the result is always a plain WorkflowProject;
        /// otherwise a Library output type gives a WorkflowLibraryProject. Unlike Read, this does
        /// not migrate dependencies even when the upgrade migrated activities.
        /// </summary>
        public virtual WorkflowProject OpenProjectFromText(string projectContent, string projectPath, bool ignoreOutputType = true)
        {
            var projectData = _workflowDataUpgrade.GetLatestProjectData(projectContent).ProjectData;
            var outputType = projectData.DesignOptions.OutputType;
            WorkflowProject workflowProject = ignoreOutputType ?
                new WorkflowProject() :
                outputType == OutputType.Library ? new WorkflowLibraryProject() : new WorkflowProject();

            workflowProject.FilePath = projectPath;
            workflowProject.ProjectData = projectData;
            workflowProject.LocalDataDirectory = projectPath.GetLocalDirectory();
            workflowProject.DesignData = ReadDesignData(projectPath);

            // Runs after ProjectData and FilePath are assigned, so project.uiproj values override
            // what project.json supplied.
            SyncWithProjectMetadata(workflowProject);

            // Consulted only when no AppId came from project data or project.uiproj; throws
            // InvalidOperationException if a .uiapp file exists without a systemName entry.
            workflowProject.AppId ??= ReadFallbackAppId(workflowProject.ProjectDirectory);

            return workflowProject;
        }

        public WorkflowProject OpenProjectFromText(IWorkflowProject project, IEnumerable<UiPath.NuGet.Package> runtimePackages, bool ignoreOutputType)
        {
            // Serializing and reopening yields a separate project object, so replacing its
            // dependencies leaves the input project untouched.
            var newProject = OpenProjectFromText(project.ToJson(), project.FilePath, ignoreOutputType);

            // replace the dependencies in the output with the received runtime packages
            var newDependencies = new SortedDictionary<string, string>();
            // The first occurrence of each package Id wins: A 1.0 followed by A 2.0 maps A to 1.0.
            // The dependencies read from project.json are discarded entirely.
            foreach (var package in runtimePackages)
            {
                if (!newDependencies.ContainsKey(package.Id))
                {
                    newDependencies[package.Id] = package.Version;
                }
            }
            newProject.ProjectData.Dependencies = newDependencies;

            return newProject;
        }

        /// <summary>
        /// project.json is written unconditionally, and design.json and project.uiproj are then
        /// placed beside filePath, so passing a different path saves all three to the new location.
        /// </summary>
        public virtual void Save(IWorkflowProject project, string path = null)
        {
            var content = project.ToJson();
            var filePath = path ?? project.FilePath;
            _fileSystem.WriteAllText(filePath, content);

            SaveDesignData(project.DesignData, filePath);
            SaveProjectMetadata(project, filePath);
        }

        /// <summary>
        /// Runs on a thread-pool task. When the upgrade migrated activities, dependency versions
        /// are remapped against availablePackages, an empty map if none is given.
        /// </summary>
        public async Task<IReadWorkflowProjectResult> Read(string path, Dictionary<string, string> availablePackages = null) =>
              await Task.Run(() =>
              {
                  var content = _fileSystem.ReadAllText(path);
                  var readProjection = _workflowDataUpgrade.GetLatestProjectData(content);
                  if (readProjection.DidMigrateActivities)
                  {
                      MigrateProjectDependencies(readProjection.ProjectData, availablePackages ?? new ());
                  }

                  var projectData = readProjection.ProjectData;
                  // Missing DesignOptions counts as Process. Process and Tests yield
                  // WorkflowProject, and any other output type, Library included, yields
                  // WorkflowLibraryProject.
                  var outputType = projectData.DesignOptions?.OutputType ?? OutputType.Process;
                  var workflowProject = outputType switch
                  {
                      OutputType.Process or OutputType.Tests => new WorkflowProject(),
                      _ => (WorkflowProject)new WorkflowLibraryProject(),
                  };
                  workflowProject.FilePath = path;
                  workflowProject.ProjectData = projectData;
                  workflowProject.LocalDataDirectory = path.GetLocalDirectory();
                  workflowProject.DesignData = ReadDesignData(workflowProject.FilePath);

                  SyncWithProjectMetadata(workflowProject);

                  workflowProject.AppId ??= ReadFallbackAppId(workflowProject.ProjectDirectory);

                  // Read writes nothing, so a migration flagged here exists only in memory until
                  // the project is saved.
                  return new ReadWorkflowProjectResult(workflowProject, false)
                  {
                      IsMigrated = readProjection.DidMigrateActivities
                  };
              });

        /// <summary>
        /// Returns null when no project.json is found; otherwise reads it with the same package map
        /// used for migration.
        /// </summary>
        public async Task<IWorkflowProject> Lookup(string startPath, bool searchRecursively, Dictionary<string, string> availablePackages)
        {
            var file = LookupProjectFile(startPath, searchRecursively);

            if (file == null)
            {
                return null;
            }

            var result = await Read(file, availablePackages);

            return result.Project;
        }

        public string LookupProjectFile(string startPath, bool searchRecursively) 
        {
            // A file start path is replaced by its containing folder, so "R/A/Main.xaml" is
            // searched from "R/A".
            var attr = _fileSystem.GetFileAttributes(startPath);
            if (!attr.HasFlag(FileAttributes.Directory))
            {
                startPath = Path.GetDirectoryName(startPath);
            }

            var projectPath = Path.Combine(startPath, WorkflowProjectConstants.ProjectFileName);
            if (_fileSystem.FileExists(projectPath))
            {
                return projectPath;
            }

            // Each recursive call climbs one parent until the file system reports none. From "R/A"
            // with project.json only in "R", it checks R/A, then R, and returns R/project.json.
            // Without recursion only the start folder is checked.
            if (searchRecursively)
            {
                string parent = _fileSystem.GetParentDirectoryFullName(startPath);
                if (parent is null)
                {
                    return null;
                }
                else
                {
                    return LookupProjectFile(parent, searchRecursively);
                }
            }

             return null;
        }

        public void SaveDesignData(IWorkflowProjectDesignData designData, string projectFilePath = null)
        {
            _fileSystem.EnforceDesignDirectory(projectFilePath);

            var content = designData.ToJson();
            // With a project path the file goes to its .project/design.json; with null, the path
            // stored on the design data object is used.
            var finalFilePath = projectFilePath != null
                ? WorkflowProjectConstants.GetProjectDesignDataJsonPath(projectFilePath)
                : designData.FilePath;

            if (ShouldUpdateProjectFile(finalFilePath, content))
            {
                _fileSystem.WriteAllText(finalFilePath, content);
            }
        }

        private void MigrateProjectDependencies(
            LatestProjectData projectData,
            Dictionary<string, string> availablePackages)
        {
            // Dependencies are copied into a plain dictionary for DependencyMigration18_3, and its
            // result is re-sorted by Id into a new SortedDictionary.
            projectData.Dependencies = new SortedDictionary<string, string>(
                new DependencyMigration18_3(availablePackages)
                    .Apply(new Dictionary<string, string>(projectData.Dependencies)));
        }

        /// <summary>
        /// True for a missing file, false for a read-only one, and otherwise true only when the
        /// text differs exactly, so identical content leaves the file and its timestamp untouched.
        /// </summary>
        private bool ShouldUpdateProjectFile(string filePath, string newFileContent)
        {
            if (!_fileSystem.FileExists(filePath))
            {
                return true;
            }

            if (!CanEdit(filePath))
            {
                return false;
            }

            var currentFileContent = _fileSystem.ReadAllText(filePath);
            return currentFileContent != newFileContent;
        }

        /// <summary>
        /// Never returns null: a missing file, a parse failure (traced and swallowed) or a null
        /// result all fall back to defaults with both flags true and no tags. FilePath is always
        /// set to the expected design.json path, so a later save without a path writes there.
        /// </summary>
        private WorkflowProjectDesignData ReadDesignData(string projectFilePath)
        {
            var filePath = WorkflowProjectConstants.GetProjectDesignDataJsonPath(projectFilePath);

            WorkflowProjectDesignData designData = null;
            if (_fileSystem.FileExists(filePath))
            {
                try
                {
                    designData = JsonDesignDataParser
                        .DeserializeObject<WorkflowProjectDesignData>(_fileSystem.ReadAllText(filePath));
                }
                catch (Exception e)
                {
                    e.Trace();
                }
            }
            
            designData ??= new WorkflowProjectDesignData();
            designData.FilePath = filePath;
            return designData;
        }

        /// <summary>
        /// Works in three stages: defaults when args is null, and the flags from args when there is
        /// no SourcePath. Otherwise it loads a template from SourcePath joined with the expression
        /// language name and .project/design.json.
        /// </summary>
        private WorkflowProjectDesignData CreateProjectDesignData(string projectFilePath, CreateNewJsonArgs args)
        {
            var path = WorkflowProjectConstants.GetProjectDesignDataJsonPath(projectFilePath);

            var projectDesignData = new WorkflowProjectDesignData
            {
                FilePath = path
            };

            if (args is null)
            {
                return projectDesignData;
            }

            projectDesignData.IncludeSources = args.IncludeSources;
            projectDesignData.SeparateRuntimeDependencies = args.SeparateRuntimeDependencies;

            if (args.SourcePath is null)
            {
                return projectDesignData;
            }

            var designDataLocalPath = Path.Combine(
                WorkflowProjectConstants.ProjectMetadataFolderName,
                WorkflowProjectConstants.ProjectDesignDataFileName);

            var sourceProjectDesignDataPath =
                Path.Combine(
                    args.SourcePath,
                    args.ExpressionLanguage.ToString(),
                    designDataLocalPath);

            if (!_fileSystem.FileExists(sourceProjectDesignDataPath))
            {
                return projectDesignData;
            }

            try
            {
                // A loaded template still gets this project's path and the flags from args, so
                // only its other values, such as tags and connector keys, carry over.
                projectDesignData =
                    JsonDesignDataParser.DeserializeObject<WorkflowProjectDesignData>(
                        _fileSystem.ReadAllText(sourceProjectDesignDataPath));
                projectDesignData.FilePath = path;
                projectDesignData.IncludeSources = args.IncludeSources;
                projectDesignData.SeparateRuntimeDependencies = args.SeparateRuntimeDependencies;
            }
            catch (Exception ex)
            {
                ex.Trace();
            }

            return projectDesignData;
        }

        /// <summary>
        /// Returns null when there is no app folder or .uiapp file; otherwise captures the text
        /// between "systemName=" and the next "&amp;", so "a?systemName=demo&amp;b=1" gives "demo".
        /// Text without that pattern, including a systemName at the very end with no trailing
        /// "&amp;", throws InvalidOperationException.
        /// </summary>
        private string ReadFallbackAppId(string projectPath)
        {
            var appPackageFilePath = GetAppPackageFilePath(projectPath);

            if (appPackageFilePath is null)
            {
                return null;
            }

            string appPackageContent = _fileSystem.ReadAllText(appPackageFilePath);

            string pattern = @"systemName=([^&]+)&";
            Match match = Regex.Match(appPackageContent, pattern);

            if (match.Success)
            {
                return match.Groups[1].Value;
            }

            throw new InvalidOperationException("Failed to get AppId");
        }

        private string GetAppPackageFilePath(string projectPath)
        {
            var appFolderPath = Path.Combine(projectPath, WorkflowProjectConstants.AppPackFolderName);
            if (!_fileSystem.DirectoryExists(appFolderPath))
            {
                return null;
            }

            // Only the top level of the app folder is searched, and the first *.uiapp file
            // enumerated is used, in whatever order the file system returns.
            return _fileSystem.EnumerateFiles(appFolderPath, "*" + WorkflowProjectConstants.AppFileExtension, SearchOption.TopDirectoryOnly).FirstOrDefault();
        }


        /// <summary>
        /// Saves/Updates the project.uiproj file.
        /// </summary>
        /// <param name="project">The project from which the project.uiproj file will be updated.</param>
        /// <param name="projectFilePath">The project file path where the project.uiproj file will be saved.</param>
        private void SaveProjectMetadata(IWorkflowProject project, string projectFilePath)
        {
            // A null project or an empty path skips the write.
            if (project is null || string.IsNullOrEmpty(projectFilePath)) { return; }

            string metadataFilePath = Path.Combine(Path.GetDirectoryName(projectFilePath), WorkflowProjectConstants.ProjectMetadataFileName);
            // WebAppSettings is null when AppId is empty, and ProjectType is the output type's
            // name, or null without design options.
            ProjectMetadata newContentModel = new()
            {
                Name = project.Name,
                Description = project.Description,
                ProjectType = project.DesignOptions?.OutputType.ToString(),
                MainFile = project.Main,
                WebAppSettings = string.IsNullOrEmpty(project.AppId) ? null : new WebAppSettings
                {
                    AppId = project.AppId
                }
            };

            var content = JsonDesignDataParser.SerializeObject(newContentModel);

            if (ShouldUpdateProjectFile(metadataFilePath, content))
            {
                _fileSystem.WriteAllText(metadataFilePath, content);
            }
        }

        /// <summary>
        /// A missing file counts as editable; a read-only one logs a trace warning naming the file
        /// and is skipped.
        /// </summary>
        private bool CanEdit(string filePath)
        {
            if (_fileSystem.FileExists(filePath) && _fileSystem.GetFileAttributes(filePath).HasFlag(FileAttributes.ReadOnly))
            {
                Trace.TraceWarning($"Skipped {Path.GetFileName(filePath)} update, the file is read only.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reverses SaveProjectMetadata for three fields: a non-empty name, description or AppId in
        /// project.uiproj replaces the project's value, while empty ones leave it. Read or parse
        /// errors are traced and ignored, keeping the values from project.json.
        /// </summary>
        private void SyncWithProjectMetadata(IWorkflowProject project)
        {
            if (string.IsNullOrEmpty(project?.ProjectDirectory))
            {
                return;
            }

            string projectMetadataFilePath = Path.Combine(project.ProjectDirectory, WorkflowProjectConstants.ProjectMetadataFileName);

            if (!_fileSystem.FileExists(projectMetadataFilePath))
            {
                return;
            }

            try
            {
                string metadataContent = _fileSystem.ReadAllText(projectMetadataFilePath);
                ProjectMetadata metadata = JsonDesignDataParser.DeserializeObject<ProjectMetadata>(metadataContent);

                if (metadata is null)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(metadata.Name))
                {
                    project.Name = metadata.Name;
                }

                if (!string.IsNullOrEmpty(metadata.Description))
                {
                    project.Description = metadata.Description;
                }

                var appId = metadata.WebAppSettings?.AppId;
                if (!string.IsNullOrEmpty(appId))
                {
                    project.AppId = appId;
                }
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }
    }
}
