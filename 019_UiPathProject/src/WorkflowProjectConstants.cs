/*
 * Central string constants for project file names, folder names and extensions, plus small helpers
 * that build paths from them. The path helpers chain together: GetProjectJsonPath with a target
 * framework picks the package subfolder through GetProjectFolder, then appends project.json.
 * GetProjectDesignDataJsonPath puts design.json in the .project folder beside a given
 * project.json. The backup helpers add, detect and strip a tilde prefix on file names.
 * IsWorkflowSatellite recognises paths ending in .xaml.json, .cs.json or .xaml.svg.
 */
using System.Collections.Immutable;
using System.IO;
using UiPath.Shared;

namespace UiPath.Project
{
    public static class WorkflowProjectConstants
    {
        /// <summary>
        /// Same value as JsonFileExtension below; project.json itself ends with this extension.
        /// </summary>
        public const string ProjectExtension = ".json";
        public const string SolutionExtension = ".uipx";
        public const string SolutionFileProjectExtension = ".uiproj";
        public const string WorkflowExtension = ".xaml";
        /// <summary>
        /// Double-star pattern made by prefixing the workflow extension, so it covers any name
        /// ending in .xaml.
        /// </summary>
        public const string WorkflowExtensionExclude = "**" + WorkflowExtension;
        public const string AssemblyExtension = ".dll";
        public const string AssemblyDebugSymbolExtension = ".pdb";
        public const string AssemblyDocumentationExtension = ".xml";
        public const string WorkflowDefaultName = "Main";
        public const string LibraryDefaultName = "NewActivity";

        // Common activities file name
        public const string UiPathSystemActivities = "UiPath.System.Activities";

        /// <summary>
        /// The repository locates, reads and writes a project through a file of exactly this name;
        /// project.uiproj beside it holds name, description, type, main file and app id.
        /// </summary>
        public const string ProjectFileName = "project.json";
        public const string ProjectMetadataFileName = "project.uiproj";
        public const string ScreenshotsFolderName = ".screenshots";
        public const string ObjectsFolderName = ".objects";
        public const string SettingsFolderName = ".settings";
        public const string StorageFolderName = ".storage";
        public const string StorageFolderDesign = ".design";
        public const string StorageFolderRuntime = ".runtime";
        public const string ObjectsImagesFolderName = ".images";

        public const string PackageFolderName = ".package";
        /// <summary>
        /// Used by GetLocalInstallDirectory, GetLocalContentDirectory and HiddenFolders.
        /// </summary>
        public const string LocalDataFolderName = ".local";

        public const string PackageDocsFolderName = "docs";

        public const string AppFolderName = ".app";

        public const string AppPackFolderName = "app";
        public const string AppFileExtension = ".uiapp";

        public const string GlobalVariablesFolderName = ".globalvariables";
        public const string GlobalVariablesJsonName = "globalVariables.json";
        public const string DataMangerElementsOrderJsonName = "dataManagerElementsOrder.json";

        public const string WebAssembliesLocalSubdir = "Web";
        public const string WorkflowExportToExcelExtension = ".xlsx";
        public const string ScreenshotsFileExtension = ".png";
        public const string WebServicesFolderName = "Services";

        public const string EntitiesStoresFolderName = ".entities";
        public const string EntitiesStoresFileName = "EntitiesStore.json";
        /// <summary>
        /// Composed at compile time with a forward slash, giving ".entities/EntitiesStore.json" on
        /// every platform.
        /// </summary>
        public const string EntitiesStoresDefaultPath = EntitiesStoresFolderName + "/" + EntitiesStoresFileName;

        public const string DbFolderLocalSubdir = "db";

        public const string ProjectAnalysisFile = "project_analysis_results.json";
        public const string FileAnalysisFile = "file_analysis_results.json";
        public const string UsedApplicationsMetadataFile = "applicationsMetadata.json";

        public const string ProjectAnalysisDirectory = ".analysis";

        // Test Studio related constants
        public const string ConfigFileName = "config.json";
        public const string TestManagerDataDirectory = ".tmh";
        public const string VariationsFolderName = ".variations";
        public const string GeneratedFolderName = ".generated";
        public const string LocalGeneratedFolderName = "generated";
        public const string SetupFolderName = ".setup";
        public const string AttachmentsFolder = "attachments";
        public const string ScreenshotsFolder = "screenshots";
        public const string VariationFileJobMappings = "variation_job_mappings.json";

        // Test Automation
        public const string MockFolderName = "Mocks";
        public const string MockConfigFileName = "mock_config.json";

        // Execution Templates related constants
        public const char ExecutionTemplatesInfoSeparator = ';';
        public const string FileTemplatesFolderName = ".templates";
        public const string SnippetsFolderName = ".snippets";
        public const string FileTemplatesConfigFile = "templates.json";
        public const string ExecutionTemplatesMetadataFile = "execution_templates_metadata.json";
        /// <summary>
        /// Verbatim string with backslash separators; the two package format strings below extend
        /// it with backslashes as well, not with Path.Combine.
        /// </summary>
        public const string PackageContentFolder = @"contentFiles\any\any";
        public const string StaticResourcesFolder = "content";

        // Triggers constants
        public const string TriggerActivityTagPrefix = "Trigger.";
        
        public const string RuntimeLibraryExtension = ".Library.Runtime";
        public const string RuntimePackageExtensionWindows = ".Runtime.Windows";
        public const string RuntimePackageExtensionLegacy = ".Runtime.Legacy";
        public const string RuntimePackageExtensionPortable = ".Runtime.Portable";
        public const string RuntimePackageExtensionGeneral = ".Runtime";
        public const string RuntimePackageExtensionUIARuntimeDesign = ".Runtime.Design";

        /// <summary>
        /// Immutable list of five runtime package suffixes in the order Windows, Portable, general,
        /// Legacy, Design; RuntimeLibraryExtension is not part of it.
        /// </summary>
        public static readonly IImmutableList<string> RuntimePackageEndings = ImmutableList.Create(
            RuntimePackageExtensionWindows,
            RuntimePackageExtensionPortable,
            RuntimePackageExtensionGeneral,
            RuntimePackageExtensionLegacy,
            RuntimePackageExtensionUIARuntimeDesign
        );

        // Miscellaneous constants
        public const string GitFolderName = ".git";
        public const string SvnFolderName = ".svn";

        public const string BusinessProcessDiagramExtension = ".bpmn";
        public const string ViewModelsAssemblyName = "ViewModels.dll";
        public const string ViewModelsAssemblyFilter = "*.ViewModels.dll";

        /// <summary>
        /// Composite format with two placeholders under the templates folder; formatting with "a"
        /// and "b" yields contentFiles\any\any\.templates\a\b.
        /// </summary>
        public const string FileTemplatesPackageFormat = PackageContentFolder + @"\" + FileTemplatesFolderName + @"\{0}\{1}";
        /// <summary>
        /// Same as the format above but with one placeholder, so "a" yields
        /// contentFiles\any\any\.templates\a.
        /// </summary>
        public const string ExecutionTemplatesPackageFormat = PackageContentFolder + @"\" + FileTemplatesFolderName + @"\{0}";
        /// <summary>
        /// Names of the local data, Git and Subversion folders, in that order.
        /// </summary>
        public static readonly string[] HiddenFolders = new[] { LocalDataFolderName, GitFolderName, SvnFolderName };

        public const string JsonFileExtension = ".json";
        public const string SvgFileExtension = ".svg";
        public const string XlsxFileExtension = ".xlsx";
        public const string XlsmFileExtension = ".xlsm";
        public const string ProjectMetadataFolderName = ".project";
        public const string ProjectDesignDataFileName = "design.json";

        public const string CSharpFileExtension = ".cs";

        public const string TestCasesMetadataFileName = "testCases.json";

        // Backup of project
        private const string BackupFilePrefix = "~";
        /// <summary>
        /// Search pattern built from the private tilde prefix, matching names such as ~Main.xaml.
        /// </summary>
        public const string BackupFileFilter = BackupFilePrefix + "*.*";

        public const string PackageBindingsMetadataFileName = "PackageBindingsMetadata.json";

        //Resolver Constants
        public const string RuntimeMappingFileName = "Runtime.Mapping.json";

        //Coded Workflows Constants
        public const string CodedWorkflowBasePath = ".codedworkflows";

        /// <summary>
        /// Prepends the prefix without checking for an existing one, so "Main.xaml" becomes
        /// "~Main.xaml" and "~Main.xaml" becomes "~~Main.xaml".
        /// </summary>
        public static string GetBackupFileName(string fileName) =>
            BackupFilePrefix + fileName;

        /// <summary>
        /// Strips exactly one prefix, so "~~Main.xaml" gives "~Main.xaml"; names without the
        /// prefix, and null, come back unchanged.
        /// </summary>
        public static string GetOriginalFileName(string backupFileName) =>
            IsBackupFileName(backupFileName) ? backupFileName.Substring(BackupFilePrefix.Length) : backupFileName;

        /// <summary>
        /// Extension method on string; a null name yields false through the null-conditional call
        /// instead of throwing.
        /// </summary>
        public static bool IsBackupFileName(this string fileName) =>
            fileName?.StartsWith(BackupFilePrefix) ?? false;

        /// <summary>
        /// Returns the project.json path for a given root directory and target framework.
        /// </summary>
        public static string GetProjectJsonPath(string rootProjectDirectory, TargetFramework targetFramework)
        {
            // The framework chooses the folder, then the single-argument overload appends
            // project.json; a Legacy framework under root "pkg" gives pkg, lib/net45 and
            // project.json joined.
            return GetProjectJsonPath(GetProjectFolder(rootProjectDirectory, targetFramework));
        }

        /// <summary>
        /// Returns the project.json path for a given project directory
        /// </summary>
        public static string GetProjectJsonPath(string projectJsonDirectory)
        {
            // Pure string combination; the directory is not checked for existence.
            return Path.Combine(projectJsonDirectory, ProjectFileName);
        }

        /// <summary>
        /// Returns the design.json path for a given project.json
        /// </summary>
        public static string GetProjectDesignDataJsonPath(string projectJsonPath)
        {
            // design.json sits in the .project subfolder next to project.json, so "P/project.json"
            // maps to "P/.project/design.json"; a bare "project.json" has an empty directory and
            // yields the relative ".project/design.json".
            return Path.Combine(
                Path.GetDirectoryName(projectJsonPath),
                ProjectMetadataFolderName,
                ProjectDesignDataFileName);
        }

        /// <summary>
        /// Returns the project folder for a given root directory and target framework.
        /// </summary>
        public static string GetProjectFolder(string rootProjectDirectory, TargetFramework targetFramework)
        {
            // Only Legacy maps to lib/net45; every other target framework uses the content folder.
            return Path.Combine(rootProjectDirectory, targetFramework == TargetFramework.Legacy
                ? @"lib/net45"
                : StaticResourcesFolder);
        }

        public const string PackageBindingsFile = "bindings_v2.json";
        public const string PackageBindingsOverwritesFile = "BindingsOverwrites.json";
        public const string TriggersFolder = "Triggers";
        public const string CodedBindingsFile = "CodedBindingsMetadata.json";
        public const string ISBindingsFile = "ISBindingMetadata.json";
        public const string JitAssemblySchemaFileName = "JitCustomTypesSchema.json";

        public static bool IsWorkflowSatellite(string path)
        {
            if (path == null)
                return false;
            // Lower-casing first makes the suffix test case-insensitive, so "Main.XAML.JSON"
            // matches.
            path = path.ToLower();

            // The double extension is what counts: "Main.xaml.json", "Flow.cs.json" and
            // "Main.xaml.svg" match, while "project.json" and "logo.svg" do not.
            return path.EndsWith(".xaml.json") || path.EndsWith(".cs.json") || path.EndsWith(".xaml.svg");
        }

        public const string ExecutionInstallDirectory = "install";
        /// <summary>
        /// Returns a relative path, .local joined with install, with no project root prepended.
        /// </summary>
        public static string GetLocalInstallDirectory() => Path.Combine(WorkflowProjectConstants.LocalDataFolderName, WorkflowProjectConstants.ExecutionInstallDirectory);

        /// <summary>
        /// Same pattern with the content folder, giving .local joined with content.
        /// </summary>
        public static string GetLocalContentDirectory() => Path.Combine(WorkflowProjectConstants.LocalDataFolderName, WorkflowProjectConstants.StaticResourcesFolder);
    }
}
