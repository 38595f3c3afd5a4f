/*
 * String names for analytics events; each value matches its constant's name.
 */
namespace UiPath.Studio.ProjectPackager
{
    public static class AnalyticsFriendlyNames
    {
        public const string PublishProject = "PublishProject";
        public const string PublishOperation = "PublishOperation";
    }
}
