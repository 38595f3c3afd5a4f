using System.Collections.Generic;

namespace UiPath.Studio.Analytics
{
    /// <summary>
    /// The project as the analytics events send it (the "Project" value of a publish event); 026
    /// AnalyticsUtils adds one entry per kind of workflow file.
    /// </summary>
    public class ProjectTelemetry
    {
        public List<FileDetailsTelemetry> FilesDetails { get; set; }
    }

    public class FileDetailsTelemetry
    {
        public int Count { get; set; }

        public string WorkflowType { get; set; }

        public string XamlType { get; set; }
    }
}
