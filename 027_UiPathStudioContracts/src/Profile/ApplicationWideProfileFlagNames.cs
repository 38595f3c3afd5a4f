/*
 * Collects profile flag names as string constants, each holding exactly its own identifier as
 * text. For example, AllowDebugFeatures holds "AllowDebugFeatures", the same text that
 * nameof(AllowDebugFeatures) produces. Because identifiers in one class must be unique and every
 * value mirrors its identifier, no two constants share a value. As public const fields, their text
 * is copied into each assembly that uses them when that assembly compiles, so a changed value
 * reaches callers only after they rebuild.
 */
namespace UiPath.Studio.Contracts.Profile
{
  /// <summary>
  /// Interface for accessing profiling flags at the application level
  /// </summary>
  public static class ApplicationWideProfileFlagNames
  {
    /// <summary>
    /// A new constant should keep its value equal to its identifier, as every entry here does.
    /// Otherwise the constant name and the text it stands for would no longer match, and searching
    /// for one would not find the other.
    /// </summary>
    public const string AllowDebugFeatures = "AllowDebugFeatures";
    public const string DefaultTemplatesID = "DefaultTemplatesID";
    public const string AllowAdvancedFileOperations = "AllowAdvancedFileOperations";
    public const string AllowAdvancedToolWindows = "AllowAdvancedToolWindows";
    public const string ShowAdvancedDesignerPanels = "ShowAdvancedDesignerPanels";
    public const string AllowWorkspaceWorkbookOperations = "AllowWorkspaceWorkbookOperations";
    public const string HasAutomationTools = "HasAutomationTools";
    public const string HasMassUpdateTools = "HasMassUpdateTools";
    public const string SupportVariablesManagement = "SupportVariablesManagement";
    public const string FilterWizards = "FilterWizards";
    /// <summary>
    /// Unlike most entries, this one has no Enable, Allow or Has prefix. Its text is still just the
    /// identifier, and ordinal string equality, C#'s default, would not match a differently cased
    /// "triggers".
    /// </summary>
    public const string Triggers = "Triggers";
    public const string AllowAdvancedActionsOnActivities = "AllowAdvancedActionsOnActivities";
    public const string ShowSaveOpenFilesOption = "ShowSaveOpenFilesOption";
    public const string ShowAnalyzeProject = "ShowAnalyzeProject";
    public const string OverrideDelayDesigner = "OverrideDelayDesigner";
    public const string ZoomThroughContextualMenu = "ZoomThroughContextualMenu";
    public const string EnableObjectBrowser = "EnableObjectBrowser";
    public const string EnableWorkflowNavigation = "EnableWorkflowNavigation";
    public const string EnableSimpleObjectBrowser = "EnableSimpleObjectBrowser";
    public const string EnableSnippetsObjectBrowser = "EnableSnippetsObjectBrowser";
    public const string EnableCrossPlatformObjectBrowser = "EnableCrossPlatformObjectBrowser";
    public const string EnableEntities = "EnableEntities";
    public const string EnableCSharp = "EnableCSharp";
    public const string EnableMultipleEntryPoints = "EnableMultipleEntryPoints";
    public const string EnableArgumentsConfigurationForEntryPoints = "EnableArgumentsConfigurationForEntryPoints";
    public const string AllowCollapsedSlimView = "AllowCollapsedSlimView";
    public const string HasTutorial = "HasTutorial";
    public const string SupportsMocking = "SupportsMocking";
    public const string AllowPublishPackageMerge = "AllowPublishPackageMerge";
    public const string AllowMultipleProjectTargets = "AllowMultipleProjectTargets";
    public const string AllowPortableTargets = "AllowPortableTargets";
    public const string EnableDefaultActivityDesigner = "EnableDefaultActivityDesigner";
    /// <summary>
    /// AllowTestTemplateFeed and the TestTemplateFeed below it are two separate keys. Neither value
    /// is built from the other, so each must be used by its own text.
    /// </summary>
    public const string AllowTestTemplateFeed = "AllowTestTemplateFeed";
    public const string TestTemplateFeed = "TestTemplateFeed";
    public const string ShowProjectSaveAsOption = "ShowProjectSaveAsOption";
    public const string AllowMultipleConnectionTypes = "AllowMultipleConnectionTypes";
    public const string AllowSimplifiedDebug = "AllowSimplifiedDebug";
    public const string HotReload = "HotReload";
    public const string UseCompilerV3 = "UseCompilerV3";
    public const string EnableCrossPlatformBusinessProject = "EnableCrossPlatformBusinessProject";
    public const string EnablePublishRemoveUnusedDependenciesForLibraries = "EnablePublishRemoveUnusedDependenciesForLibraries";
    /// <summary>
    /// This value is a prefix of the one above it,
    /// EnablePublishRemoveUnusedDependenciesForLibraries. Only whole-string comparison keeps the
    /// two apart, since a prefix or contains match on the shorter one would also hit the longer.
    /// </summary>
    public const string EnablePublishRemoveUnusedDependencies = "EnablePublishRemoveUnusedDependencies";
    /// <summary>
    /// The text equals PreprocessingType.LocalTriggers.ToString(), but the constant and the enum
    /// member are separate values and nothing here connects them.
    /// </summary>
    public const string LocalTriggers = "LocalTriggers";
    public const string ShowLocalTriggersProcessedWorkflow = "ShowLocalTriggersProcessedWorkflow";
    public const string EnableProfiling = "EnableProfiling";
    public const string EnableTriggerTemplate = "EnableTriggerTemplate";
    public const string EnableGlobalVariablesAndConstants = "EnableGlobalVariablesAndConstants";
    public const string EnableFormsDesigner = "EnableFormsDesigner";
    public const string EnableCodedWorkflows = "EnableCodedWorkflows";
    public const string EnablePackageVersioningReference = "EnablePackageVersioningReference";
    public const string EnableLibrarySplitToDesignAndRuntime = "EnableLibrarySplitToDesignAndRuntime";
    public const string EnableProcessSplitToDesignAndRuntime = "EnableProcessSplitToDesignAndRuntime";
    public const string EnableAnalyzerMetadataCollection = "EnableAnalyzerMetadataCollection";
    public const string EnableJitAssemblyUnload = "EnableJitAssemblyUnload";
    public const string EnableNetCoreDbgLogs = "EnableNetCoreDbgLogs";
    public const string EnableActivitiesOutput = "EnableActivitiesOutput";
    public const string FilterUnreachableNugetFeedsOnRestore = "FilterUnreachableNugetFeedsOnRestore";
    public const string EnableLibraryExportedConnections = "EnableLibraryExportedConnections";
    public const string EnableGenerativeAI = "EnableGenerativeAI";
    public const string EnableBookmarks = "EnableBookmarks";
    /// <summary>
    /// EnableGenerateExpressions, EnableGenerateCode, EnableGenerateWorkflow and
    /// EnableGenerateTestCase share the EnableGenerate prefix but are four distinct keys.
    /// </summary>
    public const string EnableGenerateExpressions = "EnableGenerateExpressions";
    public const string EnableGenerateCode = "EnableGenerateCode";
    public const string EnableGenerateWorkflow = "EnableGenerateWorkflow";
    public const string EnableGenerateTestCase = "EnableGenerateTestCase";
    public const string EnableLowCodeTestCaseGeneration = "EnableLowCodeTestCaseGeneration";
    public const string EnableConfigureActivity = "EnableConfigureActivity";
    public const string EnableConfigureActivityBlacklisting = "EnableConfigureActivityBlacklisting";
    public const string EnableWorkflowFix = "EnableWorkflowFix";
    public const string EnableDocumentationSearch = "EnableDocumentationSearch";
    public const string EnableCustomTypeUpdates = "EnableCustomTypeUpdates";
    public const string EnableTextToSequence = "EnableTextToSequence";
    public const string EnableImprovedSaveToCloud = "EnableImprovedSaveToCloud";
    public const string EnableTypeCacheWindowsActivities = "EnableTypeCacheWindowsActivities";
    public const string AllowBusinessWorkbookResourceOnly = "AllowBusinessWorkbookResourceOnly";
    public const string RunCompilersInParallel = "RunCompilersInParallel";
    public const string EnableConnectionsForCodedWorkflows = "EnableConnectionsForCodedWorkflows";
    /// <summary>
    /// Six constants contain ObjectBrowser: EnableObjectBrowser, EnableSimpleObjectBrowser,
    /// EnableSnippetsObjectBrowser, EnableCrossPlatformObjectBrowser, this one and
    /// EnableObjectBrowserMigration. Each is its own whole string.
    /// </summary>
    public const string SingleFileObjectBrowser = "SingleFileObjectBrowser";
    public const string EnableScrollingCanvas = "EnableScrollingCanvas";
    public const string EnableActivitySummarization = "EnableActivitySummarization";
    public const string GenerateSourcesForDebug = "GenerateSourcesForDebug";
    public const string EnableAiRobot = "EnableAiRobot";
    public const string EnableObjectBrowserMigration = "EnableObjectBrowserMigration";
    /// <summary>
    /// The text matches the identifier letter for letter, so copy it from here rather than retyping
    /// it; any other spelling is a different key.
    /// </summary>
    public const string CompileLongStrigsToResources = "CompileLongStrigsToResources";
    public const string EnableConfigureActivityLogs = "EnableConfigureActivityLogs";
    /// <summary>
    /// EnableSolution is a prefix of EnableSolutionPublish further down, so the two are told apart
    /// only by comparing the full strings.
    /// </summary>
    public const string EnableSolution = "EnableSolution";
    public const string EnableConnectorsManager = "EnableConnectorsManager";
    public const string EnableCodeFix = "EnableCodeFix";
    public const string EnableStudioLegacy = "EnableStudioLegacy";
    public const string DataMapping = "DataMapping";
    public const string EnableNewDataManagerDesign = "EnableNewDataManagerDesign";
    /// <summary>
    /// This key and AutopilotV2 further down share no text beyond "Autopilot" and are independent
    /// constants.
    /// </summary>
    public const string EnableAutopilotChat ="EnableAutopilotChat";

    /// <summary>
    /// The blank lines that split the following constants into small groups do not affect their
    /// values. Every entry remains a standalone key.
    /// </summary>
    public const string CompileAllExpressionsToSingleAssembly = "CompileAllExpressionsToSingleAssembly";
    public const string EvaluateLocalsUsingJson = "EvaluateLocalsUsingJson";
    public const string EnhancedBpmnDiscoverability = "EnhancedBpmnDiscoverability";

    public const string AllActivitiesSlimView = "AllActivitiesSlimView";
    public const string CompactDesignerLayout = "CompactDesignerLayout";

    /// <summary>
    /// These two keys differ only in their last word, Execution versus Publishing, and are distinct
    /// from UseCompilerV3 above.
    /// </summary>
    public const string UseWorkflowCompilerForExecution = "UseWorkflowCompilerForExecution";
    public const string UseWorkflowCompilerForPublishing = "UseWorkflowCompilerForPublishing";
    public const string DirectXamlGeneration = "DirectXamlGeneration";

    public const string AutopilotV2 = "AutopilotV2";

    public const string VisualWorkflowDiff = "VisualWorkflowDiff";

    public const string EnableSolutionPublish = "EnableSolutionPublish";

    /// <summary>
    /// Adding a constant whose identifier already exists fails to compile. That keeps every value
    /// unique, as long as each new value mirrors its identifier.
    /// </summary>
    public const string EnableVsCodeExtensions = "EnableVsCodeExtensions";
  }
}
