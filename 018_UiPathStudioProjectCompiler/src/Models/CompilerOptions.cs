/*
 * Carries the options for one compile run as plain mutable properties. These cover project name
 * and paths, the mapper entries, workflows and C# sources to compile, dependencies and out-of-band
 * references. Other flags control expressions, metadata, split or ready-to-run output and
 * debuggable sources. Strings declared string? are the ones marked optional.
 */
namespace UiPath.Studio.ProjectCompiler.Models;

public sealed class CompilerOptions
{
    public string LibraryName { get; set; }

    public string ProjectDirectory { get; set; }

    /// <summary>
    /// Array properties have no initializer, so each stays null until assigned; consumers must set
    /// or null-check them.
    /// </summary>
    public string[] MapperEntries { get; set; }

    public string[] WorkflowsToCompile { get; set; }

    public string OutputFolder { get; set; }

    public string[] Dependencies { get; set; }

    public string[] PrivateActivities { get; set; }

    public string Version { get; set; }

    public bool IncludeOriginalXaml { get; set; }

    public bool NeedsCurrentWorkingDirectoryResolve { get; set; }

    public string? UICultureCode { get; set; }

    public string? ActivitiesRootCategory { get; set; }

    public string? ExpressionLanguage { get; set; }

    public bool CompileExpressions { get; set; }

    public bool EmbedMapperFunction { get; set; }

    public bool InvokeWorkflowProcessing { get; set; }

    public bool AddActivitiesMetadata { get; set; }

    public string ContentFolderRelativePath { get; set; }

    public bool EnableRunInIsolationWorkflows { get; set; }

    public bool SplitCompilation { get; set; }

    public bool ReadyToRun { get; set; }

    public bool UseCompilerV3 { get; set; }

    public bool IsWebApp { get; set; }

    public bool IgnoreXamlViewNodes { get; set; }

    public string[] SourceFiles { get; set; }

    public bool DebuggableSources { get; set; }

    public string? TemporarySourceFilesFolder { get; set; }

    public string[] OutOfBandReferences { get; set; }

    public string? BindingsFilePath { get; set; }

    public bool GenerateSourcesForDebug { get; set; }

    public bool CompileLongStrigsToResources { get; set; }

    public bool CompileAllExpressionsToSingleAssembly { get; set; }

    public string? ProjectNameOriginal { get; set; }
}
