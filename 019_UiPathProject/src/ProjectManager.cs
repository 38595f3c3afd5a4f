/*
 * Keeps the process-wide current project and the registered source control providers, and
 * coordinates them. Opening a project sets the working directory, connects every provider to the
 * project folder and raises ProjectOpened. Closing disconnects the connected providers and raises
 * ProjectClosed. Provider Connected and Disconnected events attach or detach the ProjectUpdated
 * handler and recompute CurrentVersionControl, the connected IVersionControl with the highest
 * Priority. A ProjectUpdated from one provider is forwarded to every other monitor, with handlers
 * detached during the call so the forward does not come back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UiPath.Core;
using UiPath.Project.Deploy;
using UiPath.Project.Properties;
using UiPath.Project.SourceControl;
using UiPath.Project.Templates;
using UiPath.Shared;


namespace UiPath.Project
{
    public static class ProjectManager {
        /// <summary>
        /// Providers are connected and disconnected with the project and feed the version-control
        /// choice. Monitors are the sources that receive forwarded project changes. Both are sets,
        /// so adding the same instance again keeps a single entry.
        /// </summary>
        private static HashSet<ISourceControl> s_sourceControlProviders;
        private static HashSet<ISourceControl> s_sourceControlMonitors;
        public static IVersionControl CurrentVersionControl { get; private set; }
        public static WorkflowProject CurrentProject { get; private set; }

        #region Events
        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check even
        /// when nothing has subscribed.
        /// </summary>
        public static event EventHandler<ProjectEventArgs> ProjectCreated = delegate { };
        public static event EventHandler<ProjectEventArgs> ProjectOpened = delegate { };
        public static event EventHandler<ProjectEventArgs> ProjectClosed = delegate { };
        public static event EventHandler<CurrentVersionControlChangedEventArgs> CurrentVersionControlChanged = delegate { };
        #endregion

        #region Constructor

        static ProjectManager()
        {
            s_sourceControlProviders = new HashSet<ISourceControl>();
            s_sourceControlMonitors = new HashSet<ISourceControl>();
        }

        #endregion

        #region Public methods

        public static void Open(string path)
        {
            // Load reads and deserializes the project file, and OpenCurrentProject then relies on
            // CurrentProject already being set.
            CurrentProject = Load(path);
            OpenCurrentProject();
        }

        public static void Open(WorkflowProject project)
        {
            CurrentProject = project;
            OpenCurrentProject();
        }

        public static WorkflowProject Create(ProjectTemplate template)
        {
            // The template's files are written first; the project is then constructed from the
            // template's root path and description and saved.
            template.Save();
            var project = new WorkflowProject(template.RootPath, template.ProjectDescription);
            project.Save();
            return project;
        }

        public static WorkflowProject CreateProject(string folderPath)
        {
            var projectFilePath = Path.Combine(folderPath, Resources.ProjectFileName);
            // An existing project file is loaded as is; otherwise a new project is built for the
            // folder.
            if (!File.Exists(projectFilePath))
            {
                var project = new WorkflowProject(folderPath);
                // When the default main workflow file is missing, the folder name plus the
                // workflow extension is tried, then the first .xaml file found directly in the
                // folder. If neither exists, MainWorkflow becomes null. For a folder named
                // Invoice, the first candidate is Invoice plus the extension inside that folder.
                if (!File.Exists(Path.Combine(folderPath, project.MainWorkflow)))
                {
                    var assumedMain = Path.Combine(folderPath, Path.GetFileName(folderPath) + Resources.WorkflowExtension);
                    project.MainWorkflow = File.Exists(assumedMain)
                                          ? assumedMain
                                          : Directory.EnumerateFiles(folderPath, "*.xaml").FirstOrDefault();
                }
                try
                {
                    // A failed save is only traced, and the unsaved project is still returned.
                    project.Save();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }

                return project;
            }

            return Load(projectFilePath);
        }

        public static WorkflowProject GetProject(string startPath)
        {
            // GetAttributes throws if startPath does not exist, so callers must pass an existing
            // file or folder. A file path is reduced to its folder first.
            var attributes = File.GetAttributes(startPath);
            if (!attributes.HasFlag(FileAttributes.Directory))
            {
                startPath = Path.GetDirectoryName(startPath);
            }
            if (!Directory.Exists(startPath))
            {
                return null;
            }
            var projectPath = GetProjectFile(startPath);
            if (!Utils.IsNullOrWhiteSpace(projectPath))
            {
                return Load(projectPath);
            }
            return null;
        }

        public static string GetProjectFile(string path)
        {
            // Searches upward: for C:\a\b\c it checks c, then b, then a, and returns the first
            // project file found. FileInfo.Directory gives the folder's parent, which is null at a
            // root, and the search then ends with null.
            var directory = File.Exists(path) ? Path.GetDirectoryName(path) : path;
            var configPath = Path.Combine(directory, Resources.ProjectFileName);
            if (File.Exists(configPath))
            {
                return configPath;
            }

            var fileInfo = new FileInfo(directory);
            if (fileInfo.Directory == null) return null;

            return GetProjectFile(fileInfo.Directory.FullName);
        }

        public static string GetProjectDirectory(string path)
        {
            // When no project file is found, GetProjectFile returns null, and GetDirectoryName
            // then returns null as well.
            return Path.GetDirectoryName(GetProjectFile(path));
        }

        public static void Close()
        {
            // CurrentProject is cleared before the providers disconnect, so handlers running
            // during the disconnect see no open project. The captured project goes into the event
            // args.
            var project = CurrentProject;
            CurrentProject = null;
            // ToList takes a copy of the set, so the loop is unaffected if the set changes while
            // providers disconnect.
            s_sourceControlProviders.ToList()
                                    .ForEach(sc => {
                                        if (sc.IsConnected()) sc.Disconnect();
                                     });
            ProjectClosed(CurrentProject, new ProjectEventArgs(project));
        }

        public static void RegisterSourceControlProvider(ISourceControl sourceControl)
        {
            // ProjectUpdated is not subscribed here; SourceControl_Connected adds it once the
            // provider connects.
            s_sourceControlProviders.Add(sourceControl);
            sourceControl.Connected += SourceControl_Connected;
            sourceControl.Disconnected += SourceControl_Disconnected;
        }

        public static void UnregisterSourceControlProvider(ISourceControl sourceControl)
        {
            sourceControl.Connected -= SourceControl_Connected;
            sourceControl.Disconnected -= SourceControl_Disconnected;
            // The ProjectUpdated handler is also removed, in case the provider is still connected.
            sourceControl.ProjectUpdated -= SourceControl_ProjectModified;
            s_sourceControlProviders.Remove(sourceControl);
        }

        public static void EnableSourceControlMonitor(ISourceControl sourceControl)
        {
            s_sourceControlMonitors.Add(sourceControl);
            // Both monitor changes recompute CurrentVersionControl, although that choice is made
            // from the providers only.
            SetCurrentVersionControl();
        }

        public static void DisableSourceControlMonitor(ISourceControl sourceControl)
        {
            s_sourceControlMonitors.Remove(sourceControl);
            SetCurrentVersionControl();
        }

        public static WorkflowProjectPackage Publish(int timeoutMS)
        {
            return ProjectPackageManager.Instance.PackAndPublish(CurrentProject, timeoutMS);
        }
        #endregion
        #region Private methods
        public static WorkflowProject Load(string projectFilePath)
        {
            // ProjectDirectory is set after deserializing, from the folder the file was read from.
            var project = JsonParser.DeserializeObject<WorkflowProject>(File.ReadAllText(projectFilePath));
            project.ProjectDirectory = Path.GetDirectoryName(projectFilePath);
            return project;
        }

        public static bool IsFromProject(string path)
        {
            if (CurrentProject == null)
                return false;

            // A path counts as part of the project when the project directory's URI is a base of
            // the file's URI. Any exception while building either URI gives false.
            try {
                var directory =
                    new Uri(Path.Combine(CurrentProject.ProjectDirectory, Path.PathSeparator.ToString()));

                var file = new Uri(path);

                return directory.IsBaseOf(file);

            } catch {}

            return false;
        }

        public static T GetRegisteredSourceControlProvider<T>() where T : ISourceControl
        {
            try
            {
                // Returns the first registered provider of type T in the set's order, or
                // default(T) if there is none.
                return s_sourceControlProviders.OfType<T>().FirstOrDefault();
            }
            catch
            {
                return default(T);
            }
        }

        private static void OpenCurrentProject()
        {
            // Makes the project folder the process working directory, which is where
            // WorkflowTemplate's default RootPath comes from.
            Environment.CurrentDirectory = CurrentProject.ProjectDirectory;
            s_sourceControlProviders.ToList()
                                    .ForEach(sc => sc.Connect(CurrentProject.ProjectDirectory));

            ProjectOpened(CurrentProject, new ProjectEventArgs(CurrentProject));
        }

        private static void SourceControl_ProjectModified(object sender, ProjectOperationEventArgs e)
        {
            var sc = sender as ISourceControl;
            if (sc != null)
            {
                // The origin is taken out of the monitors while the change is forwarded, so it is
                // not sent back to itself, then re-added if it was one.
                var wasMonitor = s_sourceControlMonitors.Contains(sc);
                DisableSourceControlMonitor(sc);
                foreach (var monitor in s_sourceControlMonitors)
                {
                    if (monitor != sc)
                    {
                        SyncOperationForMonitor(monitor, e);
                    }
                }
                if (wasMonitor)
                {
                    EnableSourceControlMonitor(sc);
                }
            }
        }

        private static void SourceControl_Disconnected(object sender, EventArgs e)
        {
            var sc = sender as ISourceControl;
            if (sc != null)
            {
                // After a disconnect, the provider's project updates are no longer forwarded to
                // the monitors.
                sc.ProjectUpdated -= SourceControl_ProjectModified;
            }

            SetCurrentVersionControl();
        }

        private static void SourceControl_Connected(object sender, EventArgs e)
        {
            var sc = sender as ISourceControl;
            if (sc != null)
            {
                sc.ProjectUpdated += SourceControl_ProjectModified;
            }

            SetCurrentVersionControl();
        }

        private static void SetCurrentVersionControl()
        {
            // Picks, among connected providers that implement IVersionControl, the one with the
            // highest Priority. With connected priorities 1 and 5, the provider with 5 wins. Ties
            // go to whichever comes first in the set's order, and the result is null when none
            // qualifies.
            var versionControl = s_sourceControlProviders.Where(sc => sc.IsConnected() && sc as IVersionControl != null)
                                          .OrderByDescending(sc => (sc as IVersionControl).Priority)
                                          .FirstOrDefault() as IVersionControl;

            // The change event fires only when the selection actually changes, carrying both the
            // old and the new value.
            if (CurrentVersionControl != versionControl)
            {
                var oldVersionControl = CurrentVersionControl;
                CurrentVersionControl = versionControl;
                CurrentVersionControlChanged(CurrentVersionControl, new CurrentVersionControlChangedEventArgs(oldVersionControl, versionControl));
            }
        }

        private static void SyncOperationForMonitor(ISourceControl sourceControl, ProjectOperationEventArgs eventArgs)
        {
            try
            {
                // The handler is detached while the monitor applies the change, so any
                // ProjectUpdated it raises in response is not forwarded again. The finally block
                // attaches the handler again even if the monitor throws, and that exception is
                // discarded.
                sourceControl.ProjectUpdated -= SourceControl_ProjectModified;
                sourceControl.OnProjectModified(eventArgs);
            }
            catch
            {
            }
            finally
            {
                sourceControl.ProjectUpdated += SourceControl_ProjectModified;
            }
        }
        #endregion

    }
}
