/*
 * Copies per-file workflow statistics into project telemetry, turning each stats entry into a
 * count plus the names of its workflow and XAML kinds.
 */
using UiPath.Studio.Analytics;
using System.Linq;

namespace UiPath.Studio.Workflow.Shared.Analytics;

public static class AnalyticsUtils
{
    public static ProjectTelemetry ExtendProjectTelemetry(this ProjectTelemetry projectTelemetry, ProjectStats projectStats)
    {
        // Null stats leave the telemetry as it is. Otherwise FilesDetails is replaced rather than
        // appended to, the dictionary keys are dropped, and a null Count becomes 0.
        if (projectStats == null) return projectTelemetry;
        projectTelemetry.FilesDetails = projectStats.Info.Values.Select(
            v => new FileDetailsTelemetry
            {
                Count = v.Count.GetValueOrDefault(),
                WorkflowType = v.WorkflowType.ToString(),
                XamlType = v.XamlType.ToString(),
            }).ToList();
        return projectTelemetry;
    }
}
