/*
 * Key names for project-level analytics properties: the project and its file counts.
 */
namespace UiPath.Studio.Shared.Analytics.BusinessObjects
{
    public static class AnalyticsProperties
    {
        public const string ProjectProperty = "Project";
        public const string FilesInProject = "FilesInProject";
    }
}
