using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Workflow.Shared;
using UiPath.Studio.Workflow.Shared.Project.Services;
using UiPath.NuGet;
using UiPath.Project.Interfaces;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Project {
	/// <summary>
	/// Serialized version of the .xaml file project.
	/// </summary>
	public class WorkflowProject : IWorkflowProject {
		public static readonly string[] DefaultExcludedFiles = new[] {
		    @".tmh" + Path.DirectorySeparatorChar + @"config.json",
		    @".templates" + Path.DirectorySeparatorChar + @"**",
		    @".local" + Path.DirectorySeparatorChar + @"**",
		    @".screenshots" + Path.DirectorySeparatorChar + @"**",
		    @".settings" + Path.DirectorySeparatorChar + ProjectConfiguration.Debug + @"\**",
		    @".git" + Path.DirectorySeparatorChar + @"**",
		    @".svn" + Path.DirectorySeparatorChar + @"**"
		};

		#region Private Fields

		private          IEnumerable<ProjectPackage>       _projectPackages;
		private          WorkflowProjectAssemblyEnumerator _assemblyEnumerator;
		private readonly ISet<string>                      _packageTags = new HashSet<string>();
		#endregion

		/// <summary>File patterns excluded from the package.</summary>
		public string[] ExcludedFiles { get; set; } = DefaultExcludedFiles;

		#region Constructors

		/// <summary>Creates a new instance of WorkflowProject</summary>
		[JsonConstructor]
        protected internal WorkflowProject() {
			_assemblyEnumerator = new WorkflowProjectAssemblyEnumerator();
		}


		#endregion

		#region Properties

		/// <summary> Data regarding the solution and project. </summary>
		[JsonProperty]
		internal LatestProjectData ProjectData { get; set; }

		/// <summary>
		/// The Project Id is a unique identifier for a project
		/// This property is used when this project triggers a process
		/// </summary>
		public string ProjectId => ProjectData.ProjectId;

		public bool IsApp => AppId is not null;

		public string AppId { get; set; }

		public string PreviousProjectId { 
			get => ProjectData.PreviousProjectId;
			set => ProjectData.PreviousProjectId = value;
		}
		public void GenerateProjectId() => ProjectData.GenerateProjectId();
		public void SetProjectId(Guid projectId) => ProjectData.SetProjectId(projectId);

		/// <summary>Options used at runtime, including entry points and run arguments.</summary>
		[JsonIgnore]
		public RuntimeOptions RuntimeOptions => ProjectData.RuntimeOptions;

		/// <summary>Options used while editing the project.</summary>
		[JsonIgnore]
		public DesignOptions DesignOptions => ProjectData.DesignOptions;

		/// <summary>Project description.</summary>
		[JsonIgnore]
		public string Description {
			get => ProjectData.Description;
			set => ProjectData.Description = value;
		}

		/// <summary>Project name.</summary>
		[JsonIgnore]
		public string Name {
			get => ProjectData.Name;
			set => ProjectData.Name = value;
		}

		/// <summary>The main path as a relative filepath.</summary>
		[JsonIgnore]
		public string Main {
			get => ProjectData.Main;
			set => ProjectData.Main = value;
        }

		/// <summary>The full path to the project file</summary>
		public string FilePath { get; set; }

		/// <summary>SemVer representation of the project local version</summary>
		[JsonIgnore]
		public ProjectVersion ProjectVersion {
			get => ProjectData.ProjectVersion;
			set => ProjectData.ProjectVersion = value;
		}

		/// <summary>Arguments used when invoking the project.</summary>
		[JsonIgnore]
		public ProjectArguments Arguments {
			get => ProjectData.Arguments;
			set => ProjectData.Arguments = value;
		}

		[JsonIgnore]
		public ExpressionLanguage ExpressionLanguage {
			get => ProjectData.ExpressionLanguage;
			set => ProjectData.ExpressionLanguage = value;
		}

		/// <summary>Target .NET Framework for project execution.</summary>
		[JsonIgnore]
		public TargetFramework TargetFramework {
			get => ProjectData.TargetFramework;
			set => ProjectData.TargetFramework = value;
        }

		public IEnumerable<string> WebServicesAssemblies =>
			WebServices?.Select(x => this.GetWebAssemblyPath(x.UniqueReference, x.Namespace)).Where(x => File.Exists(x)) ?? Enumerable.Empty<string>();

		/// <summary>Gets the referenced assemblies for the current process</summary>
		[JsonIgnore]
		public IEnumerable<string> ReferencedAssemblies => _assemblyEnumerator.GetAssemblies(this, AssemblySource.All);

		/// <summary>
		/// Returns the typed dependencies.
		/// </summary>
		[JsonIgnore]
		public IEnumerable<Package> Dependencies => ProjectData.Dependencies.Select(
			dep => new Package(dep.Key, dep.Value)
		);

		/// <summary>List of dependency packages referenced by the project.</summary>
		[JsonIgnore]
		public IEnumerable<ProjectPackage> ReferencedPackages {
			get {
				return _projectPackages ??= Dependencies?
					.Select(p => new ProjectPackage(p.Id, p.Version, RuntimeBehavior.None))
					.ToList() ?? new List<ProjectPackage>();
			}
		}

		/// <summary>Set the references of this <see cref="IWorkflowProject"/></summary>
		public void SetReferencedPackages(IEnumerable<ProjectPackage> references) =>
			_projectPackages = references?.ToList() ?? throw new ArgumentNullException(nameof(references));

		/// <summary>Register an assembly reader on the current <see cref="IWorkflowProject"/>, which will be called when enumerating the local assemblies</summary>
		/// <param name="localAssembliesReader">Use on the current project.</param>
		public void RegisterLocalAssemblyReader(ILocalAssembliesReader localAssembliesReader) =>
			_assemblyEnumerator.RegisterLocalAssemblyReader(localAssembliesReader);

		public IReadOnlyCollection<string> GetAssemblies(AssemblySource sources) =>
			_assemblyEnumerator.GetAssemblies(this, sources);

		/// <summary>Full path to the directory containing the project file</summary>
		[JsonIgnore]
		public virtual string ProjectDirectory => Path.GetDirectoryName(FilePath);

		/// <summary>The full path to the project's main file.</summary>
		[JsonIgnore]
		public string MainPath => Main is null ? null : Path.Combine(ProjectDirectory, Main);

		/// <summary>
		/// The local data directory that needs to be set for troubleshooting reason
		/// </summary>
		public string LocalDataDirectory { get; set; }

		/// <summary>Updates the Dependencies</summary>
		public void SetDependencies(IEnumerable<Package> dependencies)
			=> ProjectData.Dependencies = new SortedDictionary<string, string>(dependencies.ToDictionary(x => x.Id, x => x.Version));

		/// <summary>List of web services referenced by the project.</summary>
		public ICollection<ProjectWebServiceData> WebServices => ProjectData.WebServices;

		/// <summary>List of entities stores referenced by the project.</summary>
		public ICollection<ProjectEntitiesStoreData> EntitiesStores => ProjectData.EntitiesStores;

		/// <summary>List of the starting points in the project.</summary>
		public ICollection<EntryPoint> EntryPoints => ProjectData.EntryPoints;

        /// <summary>Set of tags to be added in package.</summary>
        public virtual ISet<string> PackageTags => _packageTags;

		public string PackageContentFolder { get; set; }

		public string PackageLibFolder { get; set; }

		/// <summary>Project can be a template.</summary>
		public bool IsTemplate {
			get => ProjectData.IsTemplate;
			set => ProjectData.IsTemplate = value;
		}

		public TemplateProjectData TemplateProjectData => ProjectData.TemplateProjectData;

		///<summary>
		/// The project publishing data
		///</summary>
		public PublishData PublishData => ProjectData.PublishData;

		[JsonIgnore]
		public string ExecutionInstallDirectory => Path.Combine(LocalDataDirectory, "install");

		[JsonIgnore]
		public string GeneratedContentDirectory => Path.Combine(LocalDataDirectory, "content");

		[JsonIgnore]
        public string PackageTempCompileDirectory => ProjectDirectory;

		[JsonIgnore]
		public string PackageBindingsFilePath =>
            Path.Combine(GeneratedContentDirectory, "bindings_v2.json");

		[JsonIgnore]
        public bool MustRestoreAllDependencies => RuntimeOptions.MustRestoreAllDependencies;
        #endregion


        #region ProjectJsonBackup

		/// <summary>
		/// Updates the version of the project
		/// </summary>
		public void UpdateProjectVersion(ProjectVersion version)
		{
			ProjectVersion = version ?? throw new ArgumentException(LocalizationResources.ExceptionMessages.NullProjectVersion);
		}

		/// <summary>Serialises the object to Json.</summary>
		public string ToJson() => JsonProjectParser.SerializeObject(ProjectData);

		/// <summary>The full path to the main file used for workflow coverage.</summary>
		[JsonIgnore]
		public string CoverageMergeWorkflowPath {
			get => ProjectData.CoverageMergeWorkflowPath;
			set => ProjectData.CoverageMergeWorkflowPath = value;
		}
		[JsonIgnore]
		public string PerformanceTestingBootloaderPath {
			get => ProjectData.PerformanceTestingBootloaderPath;
			set => ProjectData.PerformanceTestingBootloaderPath = value;
		}

		/// <summary>Uri of the Idea the project was created from.</summary>
		public string AutomationHubIdeaUrl {
			get => ProjectData.AutomationHubIdeaUrl;
			set => ProjectData.AutomationHubIdeaUrl = value;
		}

		#endregion

		#region IWorkflowProject Members

		/// <summary>Reference to the workflow project design data.</summary>
		[JsonIgnore]
		public IWorkflowProjectDesignData DesignData { get; set; }
        #endregion
    }
}
