/*
 * Integer weights for preprocessing steps. The top-level parts add up to the total: 15 + 85 + 0 =
 * 100.
 */
namespace UiPath.ActivityPreprocessor.Logging
{
    internal static class StepsWeights
    {
        public const int RunPreProcessor = 100;
        public const int RunPreProcessor_XamlLoad = 15;
        public const int RunPreProcessor_XamlGenerator = 85;
        public const int RunPreProcessor_CodeGenerator = 0;

        /// <summary>
        /// The three load sub-steps add up to the XamlLoad weight: 5 + 5 + 5 = 15.
        /// </summary>
        public const int RunPreprocessor_XamlLoad_LoadProjectDeps = 5;
        public const int RunPreprocessor_XamlLoad_LoadWorkflows = 5;
        public const int RunPreprocessor_XamlLoad_LoadWorkflowDeps = 5;
        public const int RunPreProcessor_XamlGenerator_Generate = 85;
    }
}
