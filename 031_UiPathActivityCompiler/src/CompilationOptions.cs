using System.Collections.Generic;

namespace UiPath.ActivityCompiler;

/// <summary>
/// Complete set of options used when the compiler is invoked.
/// </summary>
public sealed class CompilationOptions
{
    /// <summary>
    /// Library name.
    /// </summary>
    public string LibraryName { get; set; }

    /// <summary>
    /// Path to the project source.
    /// </summary>
    public string PathToCompile { get; set; }
    
    /// <summary>
    /// Path where generated library will be placed.
    /// </summary>
    public string OutputFolder { get; set; }

    /// <summary>
    /// Path of the folder where library activities are located.
    /// </summary>
    public IEnumerable<string> PrivateActivities { get; set; }

    /// <summary>
    /// Library version.
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// Should we resolve to current working directory.
    /// </summary>
    public bool NeedsCurrentWorkingDirectoryResolve { get; set; }

    /// <summary>
    /// UI current culture for activity localization.
    /// </summary>
    public string UICultureCode { get; set; }

    /// <summary>
    /// The root activities category.
    /// </summary>
    public string ActivitiesRootCategory { get; set; }
    
    /// <summary>
    /// Used to denote which language the expressions must be compiled in. Defaults to the project expression language if string.Empty
    /// </summary>
    public string ExpressionLanguage { get; set; }

    /// <summary>
    /// common and low-cost flag used to avoid expression compilation in LegacyWorkflowGeneratorPerFile
    /// </summary>
    public bool CompileExpressions { get; set; }

    /// <summary>
    /// if it is a project, we want to process and handle invoke workflow activities
    /// </summary>
    public bool InvokeWorkflowProcessing { get; set; }

    public string ContentFolderRelativePath { get; set; }

    /// <summary>
    /// Add activities metadata as resource.
    /// </summary>
    public bool AddActivitiesMetadata { get; set; }

    /// <summary>
    /// Enable compiler to produce assemblies in ready to run format.
    /// </summary>
    public bool ReadyToRun { get; set; }

    /// <summary>
    /// Used to produce one main assembly for all expressions or lambdas
    /// </summary>
    public bool SplitCompilation { get; set; }

    /// <summary>
    /// Used to enable embedded mapper functionality for all workflows to just one activity in the library.
    /// </summary>
    public bool EmbedMapperFunction { get; set; }

    /// <summary>
    /// Use the new compiler service.
    /// </summary>
    public bool UseCompilerV3 { get; set; }

    public bool IsWebApp { get; internal set; }

    public bool IgnoreXamlViewNodes { get; set; }

    public IEnumerable<string> SourceFiles { get; set; }

    public bool DebuggableSources { get; set; }

    public bool GenerateSources { get; set; }

    public string TemporarySourceFilesFolder { get; set; }

    public string ProjectDirectory { get; set; }

    public IEnumerable<string> OutOfBandReferences { get; set; }

    public bool GenerateBindings { get; set; }

    public bool GenerateSourcesForDebug { get; set; }

    public bool CompileLongStrigsToResources { get; set; }

    public bool CompileAllExpressionsToSingleAssembly { get; set; }

    public string ProjectNameOriginal { get; set; }
}
