/*
 * Defines the fixed set of feature identifiers as static readonly FeatureId records, each wrapping
 * the string form of its own field name. FeatureId is a record, so equality goes by Value. An
 * identifier built elsewhere from the same string therefore matches the field here, and both hash
 * alike as dictionary or set keys. ToString returns only Value, so an identifier prints as its
 * field name when logged or interpolated.
 */
namespace UiPath.Studio.Contracts.Features
{
    /// <summary>
    /// The fields are static readonly, so each identifier is created once, when the class is first
    /// used, and cannot be reassigned. The positional record property is init-only, so the
    /// instances cannot be changed after creation either.
    /// </summary>
    public static class FeatureIds
    {
        /// <summary>
        /// nameof is resolved at compile time to the field name, so CanAddStandardFiles.Value is
        /// "CanAddStandardFiles". Renaming a field also changes its stored string, and any
        /// identifier built from the old string then no longer matches.
        /// </summary>
        public static readonly FeatureId CanAddStandardFiles = new FeatureId(nameof(CanAddStandardFiles));
        public static readonly FeatureId Governance = new FeatureId(nameof(Governance));
        public static readonly FeatureId CanCustomizeGlobalHandler = new FeatureId(nameof(CanCustomizeGlobalHandler));
        public static readonly FeatureId RemoveUnused = new FeatureId(nameof(RemoveUnused));
        public static readonly FeatureId ImmediatePanel = new FeatureId(nameof(ImmediatePanel));
        public static readonly FeatureId EditDuringDebugging = new FeatureId(nameof(EditDuringDebugging));
        public static readonly FeatureId MultiFile = new FeatureId(nameof(MultiFile));
        public static readonly FeatureId UnlimitedConcurrentInstances = new FeatureId(nameof(UnlimitedConcurrentInstances));
        public static readonly FeatureId Bookmarks = new FeatureId(nameof(Bookmarks));
        public static readonly FeatureId Analyzer = new FeatureId(nameof(Analyzer));
        public static readonly FeatureId PictureInPicture = new FeatureId(nameof(PictureInPicture));
        public static readonly FeatureId RemoteDebugging = new FeatureId(nameof(RemoteDebugging));
        public static readonly FeatureId LongRunningWorkflow = new FeatureId(nameof(LongRunningWorkflow));
        public static readonly FeatureId StateMachine = new FeatureId(nameof(StateMachine));
        public static readonly FeatureId FlowChart = new FeatureId(nameof(FlowChart));
        public static readonly FeatureId CustomExpression = new FeatureId(nameof(CustomExpression));
        public static readonly FeatureId StudioDesktopIde = new FeatureId(nameof(StudioDesktopIde));
        public static readonly FeatureId Git = new FeatureId(nameof(Git));
        public static readonly FeatureId Svn = new FeatureId(nameof(Svn));
        public static readonly FeatureId Tfs = new FeatureId(nameof(Tfs));
        public static readonly FeatureId Debug = new FeatureId(nameof(Debug));
        public static readonly FeatureId WorkflowCompilerPublish = new FeatureId(nameof(WorkflowCompilerPublish));
        public static readonly FeatureId WorkflowCompilerDebug = new FeatureId(nameof(WorkflowCompilerDebug));
        public static readonly FeatureId NonProdAutomation = new FeatureId(nameof(NonProdAutomation));
        public static readonly FeatureId CanCreateDevProjects = new FeatureId(nameof(CanCreateDevProjects));
        public static readonly FeatureId CreateOrOpenLibraryProject = new FeatureId(nameof(CreateOrOpenLibraryProject));
        public static readonly FeatureId CreateOrOpenTestProject = new FeatureId(nameof(CreateOrOpenTestProject));
        public static readonly FeatureId Forms = new FeatureId(nameof(Forms));
        public static readonly FeatureId Profiling = new FeatureId(nameof(Profiling));
        public static readonly FeatureId LiveStream = new FeatureId(nameof(LiveStream));
        public static readonly FeatureId MassUpdateTool = new FeatureId(nameof(MassUpdateTool));
        public static readonly FeatureId BreakpointsConditional = new FeatureId(nameof(BreakpointsConditional));
        public static readonly FeatureId UiExplorer = new FeatureId(nameof(UiExplorer));
        public static readonly FeatureId ExportToExcel = new FeatureId(nameof(ExportToExcel));
        public static readonly FeatureId CodedWorkflow = new FeatureId(nameof(CodedWorkflow));
        public static readonly FeatureId CodeSourceFile = new FeatureId(nameof(CodeSourceFile));
        public static readonly FeatureId CodedTestCase = new FeatureId(nameof(CodedTestCase));
        public static readonly FeatureId WorkflowTestCase = new FeatureId(nameof(WorkflowTestCase));
        public static readonly FeatureId TestManager = new FeatureId(nameof(TestManager));
        public static readonly FeatureId TestExplorer = new FeatureId(nameof(TestExplorer));
        public static readonly FeatureId PublishToSharedFolder = new FeatureId(nameof(PublishToSharedFolder));
        public static readonly FeatureId PublishToTenantFeed = new FeatureId(nameof(PublishToTenantFeed));
        public static readonly FeatureId PackageManager = new FeatureId(nameof(PackageManager));
        public static readonly FeatureId SharedOrchestratorResources = new FeatureId(nameof(SharedOrchestratorResources));
        public static readonly FeatureId UseObjectRepository = new FeatureId(nameof(UseObjectRepository));
        public static readonly FeatureId ManageObjectRepository = new FeatureId(nameof(ManageObjectRepository));
        public static readonly FeatureId PublishObjectRepository = new FeatureId(nameof(PublishObjectRepository));
        public static readonly FeatureId ExtractObjectRepositoryAsLibrary = new FeatureId(nameof(ExtractObjectRepositoryAsLibrary));
        public static readonly FeatureId AppTestDeveloper = new FeatureId(nameof(AppTestDeveloper));
        /// <summary>
        /// Adding a feature means adding one field in the same pattern. Nothing in this class
        /// enumerates the fields, so there is no separate list here to keep in step.
        /// </summary>
        public static readonly FeatureId EnableLegacyStudio = new FeatureId(nameof(EnableLegacyStudio));
    }

    /// <summary>
    /// Equality and hash codes come from the record and compare Value with the default string
    /// comparer, which is ordinal and case-sensitive. For example, new FeatureId("Git") equals
    /// FeatureIds.Git, but new FeatureId("git") does not.
    /// </summary>
    public sealed record FeatureId(string Value)
    {
        /// <summary>
        /// Replaces the record's generated ToString, which would print FeatureId { Value = Git },
        /// so that only the bare value, here Git, is printed.
        /// </summary>
        public override string ToString() => Value;
    }
}
