// Data types of the orchestration server's REST API (robots) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class ClientUserTokenDto { }
    public partial class CloudMachineDto { }
    public partial class CloudMachineResetAdminCredRequest { }
    public partial class CloudMachineRobotConnectionRequest { }
    public partial class CloudMachineRobotUnitPropertiesDto { }
    public partial class CloudMachineSetRdpRequest { }
    public partial class CloudRobotPricing { }
    public partial class ConnectionData { }
    public partial class ConsumptionLicenseDto { }
    public partial class CurrentJobTiming { }
    public partial class DeleteInactiveSessionsParameters { }
    public partial class HealthStateDataOfMachineHealthStateData { }
    public partial class HealthStateDataOfRobotHealthStateData { }
    public partial class HeartbeatDto { }
    public partial class HeartbeatPayload { }
    public partial class HeartbeatResponse { }
    public partial class LicenseResultDto { }
    public partial class LicensesToggleEnabledRequest { }
    public partial class LiveStreamingStartRequestDto { }
    public partial class LiveStreamingStartResultDto { }
    public partial class MachineDeleteBulkRequest { }
    public partial class MachineVpnSettingsDto { }
    public partial class MachinesMonitoringFilters { }
    public partial class MachinesRobotVersionDto { }
    public partial class ODataValueOfIEnumerableOfCloudMachineDto { }
    public partial class ODataValueOfIEnumerableOfCloudMachineEventDto { }
    public partial class ODataValueOfIEnumerableOfCloudRobotFeatureDto { }
    public partial class ODataValueOfIEnumerableOfExtendedMachineDto { }
    public partial class ODataValueOfIEnumerableOfExtendedRobotDto { }
    public partial class ODataValueOfIEnumerableOfKeyValuePairOfStringAndString { }
    public partial class ODataValueOfIEnumerableOfLicenseRuntimeDto { }
    public partial class ODataValueOfIEnumerableOfMachineDto { }
    public partial class ODataValueOfIEnumerableOfMachineRuntimeDto { }
    public partial class ODataValueOfIEnumerableOfMachineSessionDto { }
    public partial class ODataValueOfIEnumerableOfMachineSessionRuntimeDto { }
    public partial class ODataValueOfIEnumerableOfRobotDto { }
    public partial class ODataValueOfIEnumerableOfRobotMappingDto { }
    public partial class ODataValueOfIEnumerableOfRobotUnitPricingDto { }
    public partial class ODataValueOfIEnumerableOfRobotUnitUsageDto { }
    public partial class ODataValueOfIEnumerableOfRobotsFromFolderModel { }
    public partial class ODataValueOfIEnumerableOfSessionDto { }
    public partial class ODataValueOfIEnumerableOfTenantRobotUnitProperties { }
    public partial class ODataValueOfIEnumerableOfUserRobotsDto { }
    public partial class PagedDataOfRobotDetailsRow { }
    public partial class PagedDataOfRuntimeDetails { }
    public partial class PublishedProcess { }
    public partial class RobotDebugSessionDto { }
    public partial class RobotDeleteBulkRequest { }
    public partial class RobotDetails { }
    public partial class RobotDetailsDto { }
    public partial class RobotIdentifier { }
    public partial class RobotInfo { }
    public partial class RobotJobsStats { }
    public partial class RobotQueueItemsStats { }
    public partial class RobotServicePayload { }
    public partial class RobotServiceResponse { }
    public partial class RobotsConvertToFloatingRequest { }
    public partial class RobotsMonitoringFilters { }
    public partial class RobotsStateCounts { }
    public partial class RobotsToggleEnabledStatusRequest { }
    public partial class RuntimesCounts { }
    public partial class ServerlessJobDto { }
    public partial class ServerlessJobInfoResponseDto { }
    public partial class ServerlessStartJobDto { }
    public partial class ServerlessSyncDto { }
    public partial class ServerlessVpnCidrStatusResponseDto { }
    public partial class ServerlessVpnSettingsDto { }
    public partial class ServerlessVpnStatusResponseDto { }
    public partial class SessionMaintenanceModeParameters { }
    public partial class SessionsToggleMachineSessionDebugModeRequest { }
    public partial class TenantRUsUsageDto { }
    public partial class UpdateInfoDto { }
    public partial class UserTokenPayload { }

    /// <summary>
    /// Default is 0 and Serverless is 1. default(MachineScope) is Default, so an unassigned scope
    /// reads as Default, not Serverless.
    /// </summary>
    public enum MachineScope { Default, Serverless }
    /// <summary>
    /// No members: any value must come from a numeric cast, and none passes Enum.IsDefined.
    /// </summary>
    public enum MachineServerlessLicensingModel { }
    /// <summary>
    /// Portable is the only member, 0, and so also the type's default.
    /// </summary>
    public enum MachineTargetFramework { Portable }
    /// <summary>
    /// Template is 0 and the default; no other machine type can be named.
    /// </summary>
    public enum MachineType { Template }
    /// <summary>
    /// Values print as numbers; for example, (RemoteControlAccess)1 prints "1".
    /// </summary>
    public enum RemoteControlAccess { }
    /// <summary>
    /// Floating is 0 and default(RobotHostingType).
    /// </summary>
    public enum RobotHostingType { Floating }
    /// <summary>
    /// Enum.GetNames returns no entries for this type.
    /// </summary>
    public enum RobotProvisionType { }
    public enum RobotSize2 { }
    /// <summary>
    /// Enum.Parse accepts only numeric text such as "4" here.
    /// </summary>
    public enum RobotTableSortableColumn { }
    /// <summary>
    /// NonProduction is 0. AttendedRobotDto.RobotType uses this enum with StringEnumConverter, so
    /// it is written as "NonProduction", and a null there leaves the key out.
    /// </summary>
    public enum RobotType { NonProduction }
    /// <summary>
    /// Attended is 0 and TestAutomation is 1. This is a different type from RobotType, so
    /// converting needs a cast that keeps the number: (RobotType2)RobotType.NonProduction gives
    /// Attended, because both are 0.
    /// </summary>
    public enum RobotType2 { Attended, TestAutomation }
    /// <summary>
    /// No members; the default value 0 has no name.
    /// </summary>
    public enum RuntimesTableSortableColumn { }
}
