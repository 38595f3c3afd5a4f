/*
 * Names the template source keys as string constants. GettingStarted and All each build a new
 * array of all six keys on every read, so a caller may change the array it gets without affecting
 * other callers.
 */
namespace UiPath.Studio.App.Templates
{
    public static class TemplateSourceFilterKeys
    {
        public const string Bundled = "Bundled";

        public const string Local = "Local";
        public const string Official = "Official";
        public const string Orchestrator = "Orchestrator";
        public const string Marketplace = "Marketplace";
        public const string Test = "Test";

        public static string[] GettingStarted => new[] { Bundled, Local, Official, Orchestrator, Marketplace, Test };
        public static string[] All => new[] { Bundled, Local, Official, Orchestrator, Marketplace, Test };
    }
}
