// Data types of the orchestration server's REST API (jobs) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AnyObjectDto { }
    public partial class ApiTriggerDto { }
    public partial class AutopilotForRobotsSettingsDto { }
    public partial class ConsumptionLicenseStatsModel { }
    public partial class CountStats { }
    public partial class CreateEventTriggerRequest { }
    public partial class CustomEventDto { }
    public partial class EndpointCounters { }
    public partial class EnvironmentDto { }
    public partial class EnvironmentRobotRequest { }
    public partial class EnvironmentsSetRobotsRequest { }
    public partial class ErrorLog { }
    public partial class ExecutionMediaDeleteMediaByJobIdRequest { }
    public partial class ExecutionMediaDto { }
    public partial class FinishedJobsCounts { }
    public partial class FinishedJobsEvolution { }
    public partial class FolderAssignmentStatsDto { }
    public partial class HealthStateDataOfProcessHealthStateData { }
    public partial class HttpTriggerInvocationClient { }
    public partial class JobDto { }
    public partial class JobRequestCountersDto { }
    public partial class JobsCounts { }
    public partial class LicenseStatsModel { }
    public partial class MachineRobotSessionDto { }
    public partial class ODataValueOfIEnumerableOfApiTriggerDto { }
    public partial class ODataValueOfIEnumerableOfAuditLogDto { }
    public partial class ODataValueOfIEnumerableOfAuditLogEntityDto { }
    public partial class ODataValueOfIEnumerableOfEntryPointDto { }
    public partial class ODataValueOfIEnumerableOfEnvironmentDto { }
    public partial class ODataValueOfIEnumerableOfExecutionMediaDto { }
    public partial class ODataValueOfIEnumerableOfJobDto { }
    public partial class ODataValueOfIEnumerableOfPackageResourceDto { }
    public partial class ODataValueOfIEnumerableOfProcessDto { }
    public partial class ODataValueOfIEnumerableOfProcessScheduleDto { }
    public partial class ODataValueOfIEnumerableOfReleaseDto { }
    public partial class ODataValueOfIEnumerableOfReleaseRetentionSettingDto { }
    public partial class ODataValueOfIEnumerableOfReleaseTrayBindingsModel { }
    public partial class ODataValueOfIEnumerableOfReleaseUserEventTriggerStatusDto { }
    public partial class ODataValueOfIEnumerableOfReleaseUserOverwritesDto { }
    public partial class ODataValueOfIEnumerableOfResourceOverwriteDto { }
    public partial class ODataValueOfIEnumerableOfWebhookDto { }
    public partial class ODataValueOfIEnumerableOfWebhookEventTypeDto { }
    public partial class PackageResourceValidationDto { }
    public partial class PagedDataOfFinishedJobDetails { }
    public partial class PagedDataOfProcessDetails { }
    public partial class PagedDataOfProcessJobsCounts { }
    public partial class PagedDataOfScheduledJobsCounts { }
    public partial class PingEventDto { }
    public partial class ProcessSetEnabledRequest { }
    public partial class ProcessesMonitoringFilters { }
    public partial class ProcessesSetArgumentsRequest { }
    public partial class ProcessingExceptionDto { }
    public partial class ReleaseRetentionSettingDto { }
    public partial class ReleasesUpdateByKeyRequest { }
    public partial class ReleasesUpdateToLatestPackageVersionBulkRequest { }
    public partial class ReleasesUpdateToSpecificPackageVersionRequest { }
    public partial class ReleasesValidateResourcesRequest { }
    public partial class RobotExecutorDto { }
    public partial class RunningJobsEvolution { }
    public partial class SetUserOverwritesRequest { }
    public partial class StartExportDto { }
    public partial class StartJobsRequest { }
    public partial class StartProcessDto { }
    public partial class TriggerInvocationDto { }
    public partial class UpdateEventTriggerRequest { }
    public partial class ValidateProcessScheduleRequest { }
    public partial class ValidationResultDto { }
    public partial class VideoRecordingIdentifierDto { }
    public partial class VideoRecordingSettingsDto { }
    public partial class VideoRetentionSettingsDto { }
    public partial class WebhookEventDto
    {
        /// <summary>
        /// EventType is kept as a plain string rather than an enum, so any event name in a response
        /// is read as it stands. No enum conversion takes part in reading it, and null leaves the
        /// key out on write.
        /// </summary>
        [JsonProperty("EventType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EventType { get; set; }
    }

    /// <summary>
    /// This enum and every enum after it through StopStrategy2 declare no members. Their only
    /// values come from numeric casts: default(FinishedJobsTableSortableColumn) is 0, and its
    /// ToString yields "0".
    /// </summary>
    public enum FinishedJobsTableSortableColumn { }
    /// <summary>
    /// No named priority exists, so comparing values means comparing the underlying ints; for
    /// example, (JobPriority)2 is greater than (JobPriority)1.
    /// </summary>
    public enum JobPriority { }
    /// <summary>
    /// Empty, so Enum.GetValues returns an empty array for it.
    /// </summary>
    public enum ProcessCountsTableSortableColumn { }
    /// <summary>
    /// Enum.Parse can succeed here only on numeric text such as "3", since there is no name to
    /// match.
    /// </summary>
    public enum ProcessTableSortableColumn { }
    /// <summary>
    /// Enum.IsDefined(typeof(ProcessType), 0) is false, even though default(ProcessType) is 0.
    /// </summary>
    public enum ProcessType { }
    /// <summary>
    /// Any value, including 0, formats as its number.
    /// </summary>
    public enum RateLimitEndpoint { }
    /// <summary>
    /// The default 0 has no name, and casting any int to this type compiles without a range check.
    /// </summary>
    public enum ScheduledCountsTableSortableColumn { }
    /// <summary>
    /// No members, and a separate type from JobStopStrategy, so the Kill value there has no
    /// counterpart here.
    /// </summary>
    public enum StopStrategy2 { }
}
