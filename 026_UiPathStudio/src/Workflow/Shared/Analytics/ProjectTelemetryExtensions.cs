using UiPath.Studio.Analytics;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Analytics;

public static class ProjectTelemetryExtensions
{
    /// <summary>
    /// The project as a publish event sends it; <see cref="AnalyticsUtils.ExtendProjectTelemetry"/>
    /// then adds its files from the project's stats.
    /// </summary>
    public static ProjectTelemetry GetProjectTelemetryObject(this IProject project) => new() { FilesDetails = new() };
}
