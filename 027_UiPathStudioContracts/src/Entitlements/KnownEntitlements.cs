/*
 * Catalogue of named boolean entitlements, each a static readonly field built from a fixed key
 * string. Most keys start with "Studio.", the value held in StudioEntitlementsPrefix, while
 * Governance, PublishToSharedFolder, PublishToTenantFeed and SharedResources start with
 * "Platform." instead. Field names often differ from their keys, so match an entitlement by its
 * key string, not by the field name.
 */
namespace UiPath.Studio.Contracts.Entitlements
{
    public static class KnownEntitlements
    {
        /// <summary>
        /// This is a mutable static string, not a const or readonly field. The keys below spell the
        /// prefix out literally and never read this field, so changing it does not change them.
        /// </summary>
        public static string StudioEntitlementsPrefix = "Studio.";

        /// <summary>
        /// Static readonly fields are set once when the class is first used and cannot be
        /// reassigned, so every reader gets the same instance for each entitlement.
        /// </summary>
        public static readonly BooleanEntitlement CanCreateDevProjects = new BooleanEntitlement("Studio.CanCreateDevProjects");

        /// <summary>
        /// The field and key names differ here: Bookmarks maps to Studio.CanSetBookmarks.
        /// </summary>
        public static readonly BooleanEntitlement Bookmarks = new BooleanEntitlement("Studio.CanSetBookmarks");

        public static readonly BooleanEntitlement CanCreateProdAutomation = new BooleanEntitlement("Studio.CanCreateProdAutomation");

        public static readonly BooleanEntitlement CodedFileSupport = new BooleanEntitlement("Studio.CodedFileSupport");

        public static readonly BooleanEntitlement CodedTestCaseFileSupport = new BooleanEntitlement("Studio.CanUseCodedTestCaseFileSupport");

        public static readonly BooleanEntitlement CreateSolution = new BooleanEntitlement("Studio.CanCreateSolution");

        /// <summary>
        /// Debug maps to Studio.CanDebugWithBreakpoints; the conditional-breakpoint key is a
        /// separate field, BreakpointsConditional.
        /// </summary>
        public static readonly BooleanEntitlement Debug = new BooleanEntitlement("Studio.CanDebugWithBreakpoints");

        public static readonly BooleanEntitlement DefaultOnlyGlobalHandler = new BooleanEntitlement("Studio.CanUseDefaultOnlyGlobalHandler");

        public static readonly BooleanEntitlement EditDuringDebugging = new BooleanEntitlement("Studio.CanEditDuringDebug");

        public static readonly BooleanEntitlement ExportProject = new BooleanEntitlement("Studio.CanExportProject");

        public static readonly BooleanEntitlement ExportToExcel = new BooleanEntitlement("Studio.CanExportToExcel");

        public static readonly BooleanEntitlement FileTypeCreateTestCases = new BooleanEntitlement("Studio.CanCreateTestCases");

        public static readonly BooleanEntitlement FlowChartFileSupport = new BooleanEntitlement("Studio.CanUseFlowchartFileSupport");

        public static readonly BooleanEntitlement Forms = new BooleanEntitlement("Studio.CanUseForms");

        public static readonly BooleanEntitlement FullyCustomizeGlobalHandler = new BooleanEntitlement("Studio.CanFullyCustomizeGlobalHandler");

        /// <summary>
        /// This key is prefixed with "Platform.", so a check based on StudioEntitlementsPrefix does
        /// not match it.
        /// </summary>
        public static readonly BooleanEntitlement Governance = new BooleanEntitlement("Platform.CanBeGoverned");

        public static readonly BooleanEntitlement ImmediatePanel = new BooleanEntitlement("Studio.CanUseImmediatePanel");

        public static readonly BooleanEntitlement ImportProject = new BooleanEntitlement("Studio.CanImportProject");

        public static readonly BooleanEntitlement LiveStream = new BooleanEntitlement("Studio.CanLiveStream");

        public static readonly BooleanEntitlement LongRunningWorkflow = new BooleanEntitlement("Studio.CanCreateLongRunningWorkflow");

        /// <summary>
        /// MultiFile, MultipleProjectsInSolution and MultiProjects are three separate keys;
        /// MultiProjects maps to Studio.EligibleForUnlimitedAutomations.
        /// </summary>
        public static readonly BooleanEntitlement MultiFile = new BooleanEntitlement("Studio.EligibleForMultiFileProject");

        public static readonly BooleanEntitlement MultipleProjectsInSolution = new BooleanEntitlement("Studio.MultipleProjectsInSolution");

        public static readonly BooleanEntitlement MultiProjects = new BooleanEntitlement("Studio.EligibleForUnlimitedAutomations");

        public static readonly BooleanEntitlement ObjectRepositoryManage = new BooleanEntitlement("Studio.CanManageObjectRepository");

        public static readonly BooleanEntitlement PackageManager = new BooleanEntitlement("Studio.CanUsePackageManagement");

        /// <summary>
        /// PictureInPicture maps to the abbreviated key Studio.CanUsePip.
        /// </summary>
        public static readonly BooleanEntitlement PictureInPicture = new BooleanEntitlement("Studio.CanUsePip");

        public static readonly BooleanEntitlement Profiling = new BooleanEntitlement("Studio.CanUseProfiling");

        public static readonly BooleanEntitlement ProjectCanCreateLibrary = new BooleanEntitlement("Studio.CanCreateLibrary");

        public static readonly BooleanEntitlement ProjectCanCreateTestAutomation = new BooleanEntitlement("Studio.CanCreateTestAutomation");

        public static readonly BooleanEntitlement PublishHistory = new BooleanEntitlement("Studio.EligibleForPublishHistory");

        public static readonly BooleanEntitlement PublishObjectRepository = new BooleanEntitlement("Studio.CanPublishObjectRepository");

        /// <summary>
        /// This key and the next use the "Platform." prefix, like Governance and SharedResources.
        /// </summary>
        public static readonly BooleanEntitlement PublishToSharedFolder = new BooleanEntitlement("Platform.CanPublishToSharedFolders");

        public static readonly BooleanEntitlement PublishToTenantFeed = new BooleanEntitlement("Platform.CanPublishToTenantFeed");

        public static readonly BooleanEntitlement RemoteDebugging = new BooleanEntitlement("Studio.CanRemoteDebug");

        public static readonly BooleanEntitlement RemoveUnused = new BooleanEntitlement("Studio.CanRemoveUnusedResources");

        public static readonly BooleanEntitlement RunOrPublishAgenticOrchestrationProjects = new BooleanEntitlement("Studio.CanRunOrPublishAgenticOrchestrationProjects");

        public static readonly BooleanEntitlement SharedResources = new BooleanEntitlement("Platform.CanUseSharedResources");

        /// <summary>
        /// Source control uses one key per system: Git, SVN and TFS.
        /// </summary>
        public static readonly BooleanEntitlement SourceControlGit = new BooleanEntitlement("Studio.EligibleForGitSourceControl");

        public static readonly BooleanEntitlement SourceControlSvn = new BooleanEntitlement("Studio.EligibleForSVNSourceControl");

        public static readonly BooleanEntitlement SourceControlTfs = new BooleanEntitlement("Studio.EligibleForTFSSourceControl");

        public static readonly BooleanEntitlement StateMachineFileSupport = new BooleanEntitlement("Studio.CanUseStateMachineFileSupport");

        /// <summary>
        /// StudioDesktopIde maps to Studio.CanOpenProjectInDesktop.
        /// </summary>
        public static readonly BooleanEntitlement StudioDesktopIde = new BooleanEntitlement("Studio.CanOpenProjectInDesktop");

        public static readonly BooleanEntitlement ToolsMassUpdateTool = new BooleanEntitlement("Studio.CanUseMassUpdateTool");

        public static readonly BooleanEntitlement ToolsUiExplorer = new BooleanEntitlement("Studio.CanUseUIExplorer");

        public static readonly BooleanEntitlement UnlimitedConcurrentInstances = new BooleanEntitlement("Studio.CanUseUnlimitedConcurrentInstances");

        public static readonly BooleanEntitlement UseObjectRepository = new BooleanEntitlement("Studio.CanUseObjectRepository");

        public static readonly BooleanEntitlement WorkflowAnalyzer = new BooleanEntitlement("Studio.CanUseWorkflowAnalyzer");

        public static readonly BooleanEntitlement BreakpointsConditional = new BooleanEntitlement("Studio.CanUseConditionalBreakpoints");

    }
}
