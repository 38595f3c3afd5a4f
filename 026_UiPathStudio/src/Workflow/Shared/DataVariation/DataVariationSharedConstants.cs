/*
 * Names the testing activities package and the minimum versions of it that each data variation
 * feature needs, each exposed as a Package value for the dependency checks. Each property builds a
 * new Package on every access, with the version converted to a string, for example "22.7.0".
 */
using UiPath.Activities.Contracts;
using UiPath.NuGet;

namespace UiPath.Studio.Workflow.Shared.DataVariation
{
    public static class DataVariationSharedConstants
    {
        public const string TestingActivitiesPackageName = "UiPath.Testing.Activities";

        /// <summary>
        /// Test version for temporary feed
        /// </summary>
        private static readonly global::NuGet.Versioning.SemanticVersion MinVersionForTestDataQueuesAlpha = new global::NuGet.Versioning.SemanticVersion(22, 6, 0, "alpha");

        private static readonly global::NuGet.Versioning.SemanticVersion MinVersionForTestDataQueues = new global::NuGet.Versioning.SemanticVersion(22, 7, 0);

        private static readonly global::NuGet.Versioning.SemanticVersion MinVersionForEntities = new global::NuGet.Versioning.SemanticVersion(22, 4, 0);

        /// <summary>
        /// With the "preview" label this minimum is met by 22.8.2-preview and by 22.8.2 itself.
        /// </summary>
        private static readonly global::NuGet.Versioning.SemanticVersion MinVersionForAutoGenerate = new global::NuGet.Versioning.SemanticVersion(22, 8, 2, "preview");

        public static Package MinimumRequirementPackageTestDataQueue => new Package(TestingActivitiesPackageName, MinVersionForTestDataQueues.ToString());
        public static Package MinimumRequirementPackageTestDataQueueAlpha => new Package(TestingActivitiesPackageName, MinVersionForTestDataQueuesAlpha.ToString());
        public static Package MinimumRequirementPackageEntities => new Package(TestingActivitiesPackageName, MinVersionForEntities.ToString());
        public static Package MinimumRequirementPackageAutoGenerate => new Package(TestingActivitiesPackageName, MinVersionForAutoGenerate.ToString());
    }
}
