/*
 * Lists the kinds of publish output, each tagged with a DescriptionAttribute text. Values are
 * implicit and sequential from None = 0, so inserting a member before others renumbers every later
 * one, while appending keeps existing numbers.
 */
using System.ComponentModel;

namespace UiPath.Studio.Contracts.Publish
{
    public enum PublishOutputType
    {
        /// <summary>
        /// Most descriptions use nameof, so their text always matches the member name, even after a
        /// rename.
        /// </summary>
        [Description(nameof(None))]
        None = 0,
        /// <summary>
        /// Process is the only member whose description differs from its name: code reading
        /// descriptions gets "Workflow" for it, and a lookup by the text "Process" would not find
        /// it through its description.
        /// </summary>
        [Description("Workflow")]
        Process,
        [Description(nameof(Library))]
        Library,
        [Description(nameof(Tests))]
        Tests,
        [Description(nameof(Objects))]
        Objects,
        [Description(nameof(Template))]
        Template,
        [Description(nameof(TestCases))]
        TestCases,
        [Description(nameof(TestCaseProject))]
        TestCaseProject,
        [Description(nameof(StudioProject))]
        StudioProject,
        [Description(nameof(StudioLibrary))]
        StudioLibrary,
        [Description(nameof(NugetPackage))]
        NugetPackage,
        [Description(nameof(NugetAndStudioLibrary))]
        NugetAndStudioLibrary,
        [Description(nameof(Activities))]
        Activities,
        [Description(nameof(Workflows))]
        Workflows,
        [Description(nameof(LazyConfigs))]
        LazyConfigs,
        [Description(nameof(Generic))]
        Generic,
        [Description(nameof(ExportMetadata))]
        ExportMetadata,
        [Description(nameof(LegacyProcess))]
        LegacyProcess,
        [Description(nameof(LegacyLibrary))]
        LegacyLibrary,
        [Description(nameof(ProcessWithCustomActivities))]
        ProcessWithCustomActivities,
        [Description(nameof(ProcessWithCustomActivitiesProfileProject))]
        ProcessWithCustomActivitiesProfileProject,
        [Description(nameof(ProcessProfileProject))]
        ProcessProfileProject,
        [Description(nameof(ProcessWithRuntimePackageOnly))]
        ProcessWithRuntimePackageOnly,
        [Description(nameof(RuntimeWithoutProcessPackageOnly))]
        RuntimeWithoutProcessPackageOnly,
        [Description(nameof(RuntimeWithProcessPackageSeparateOutput))]
        RuntimeWithProcessPackageSeparateOutput
    }
}
