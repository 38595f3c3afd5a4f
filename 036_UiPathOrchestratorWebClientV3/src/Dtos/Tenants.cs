// Data types of the orchestration server's REST API (tenants) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class ActivitySettingsDto { }
    public partial class AssistantSettingsDto { }
    public partial class BackgroundTasksDescriptorDto { }
    public partial class CalendarDto { }
    public partial class CancelTenantDecommissionsRequest { }
    public partial class CheckUpdatesRequest { }
    public partial class ConnectionDto { }
    public partial class EntityModelPaginationResult { }
    public partial class ExecutionSettingsConfiguration { }
    public partial class ExecutionSettingsValues
    {
        /// <summary>
        /// JsonExtensionData collects every incoming JSON member that matches no declared property
        /// of ExecutionSettingsValues. When the object is serialized, its entries are written back
        /// as top-level members, so unknown settings survive a read–write round trip. Nested
        /// objects and arrays arrive as Newtonsoft token objects rather than typed values.
        /// </summary>
        [JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get; set; }
    }
    public partial class FolderAssignment { }
    public partial class FolderValidationResult { }
    public partial class HostAvailabilityDto { }
    public partial class LicenseDto { }
    public partial class LicenseRequest { }
    public partial class ListResultDtoOfLanguageInfo { }
    public partial class ListResultDtoOfNameValueDto { }
    public partial class LookupResponse { }
    public partial class MaintenanceSetting { }
    public partial class MaintenanceWindowDto
    {
        /// <summary>
        /// The nullable bool has three states. With NullValueHandling.Ignore, null omits the member
        /// from the JSON altogether, which differs from sending false.
        /// </summary>
        [JsonProperty("Enabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Enabled { get; set; }

        /// <summary>
        /// StringEnumConverter writes the value as its member name instead of its number, and it
        /// reads names back. A null value is left out of the output.
        /// </summary>
        [JsonProperty("JobStopStrategy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public JobStopStrategy? JobStopStrategy { get; set; }

        /// <summary>
        /// Kept as raw text; nothing in this class parses or checks the expression.
        /// </summary>
        [JsonProperty("CronExpression", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CronExpression { get; set; }

        /// <summary>
        /// Also plain text, with no lookup against known zones in this class.
        /// </summary>
        [JsonProperty("TimezoneId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TimezoneId { get; set; }

        /// <summary>
        /// Nullable, so an absent Duration stays null rather than 0. Its unit is not stated in this
        /// class.
        /// </summary>
        [JsonProperty("Duration", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Duration { get; set; }
    }
    public partial class MigrationClient { }
    public partial class ODataValueOfIEnumerableOfAnonymizationResult { }
    public partial class ODataValueOfIEnumerableOfConfigurationEntry { }
    public partial class ODataValueOfIEnumerableOfSettingsDto { }
    public partial class ODataValueOfIEnumerableOfTenantDecommissionDto { }
    public partial class ODataValueOfIEnumerableOfTenantDto { }
    public partial class ODataValueOfInteger { }
    public partial class OptionalServiceTablesDto { }
    public partial class PagedResultDtoOfUpdateLogDto { }
    public partial class ProductVersionDto { }
    public partial class RegisterProductInstallationRequest { }
    public partial class RegisterProductVersionRequest { }
    public partial class ResourceIdentifiersOfUninstallResourceIdentifier { }
    public partial class ResourceOverwriteDto { }
    public partial class ResourcePaginationResultOfAsset { }
    public partial class ResourcePaginationResultOfBucket { }
    public partial class ResourcePaginationResultOfFolderLevelPackage { }
    public partial class ResourcePaginationResultOfMachine { }
    public partial class ResourcePaginationResultOfProcess { }
    public partial class ResourcePaginationResultOfQueue { }
    public partial class ResourcePaginationResultOfQueueTrigger { }
    public partial class ResourcePaginationResultOfTaskCatalog { }
    public partial class ResourcePaginationResultOfTenantLevelPackage { }
    public partial class ResourcePaginationResultOfTimeTrigger { }
    public partial class ResourcePaginationResultOfWebhook { }
    public partial class ResourceSearchFiltersDto { }
    public partial class SetUserOverwritesModel { }
    public partial class SettingsDeleteBulkRequest { }
    public partial class SettingsDto { }
    public partial class SettingsUpdateBulkRequest { }
    public partial class SolutionDeleteFoldersRequest { }
    public partial class SolutionFolders { }
    public partial class SolutionUpdateFoldersRequest { }
    public partial class StorageSettingsDto { }
    public partial class StudioWebEnableFirstRunDto { }
    public partial class TableDto { }
    public partial class TagNameModel { }
    public partial class TagNameModelPaginationResult { }
    public partial class TagSearchFiltersDto { }
    public partial class TagValueModelPaginationResult { }
    public partial class TagValueSearchFiltersDto { }
    public partial class TenantDecommissionDto { }
    public partial class TenantDecommissionsRequest { }
    public partial class TenantDeleteResponseDto { }
    public partial class TenantDto { }
    public partial class TenantMigrationCompatibilityResponse { }
    public partial class TenantMigrationDataMoveRequest { }
    public partial class TenantMigrationDataMoveResponse { }
    public partial class TenantMigrationPropertiesResponse { }
    public partial class TenantMigrationRequest { }
    public partial class TenantMigrationResponse { }
    public partial class TenantServiceInstanceCreateDto { }
    public partial class TenantServiceInstanceDeleteDto { }
    public partial class TenantServiceInstanceDto { }
    public partial class TenantServiceInstanceRestoreDto { }
    public partial class TenantServiceInstanceUpdateDto { }
    public partial class TenantSetActiveRequest { }
    public partial class ToolVersionDto { }
    public partial class UpdatePolicyAvailableVersionsDto { }
    public partial class UpdatePolicyDto { }
    public partial class UpdateRequestDto { }
    public partial class UpdateRequestLogDto { }
    public partial class UpdateRequestStatusDto { }
    public partial class UpdateSettingsDto { }
    public partial class UpdateTenantDecommissionsPriorityRequest { }
    public partial class UpdateUserSettingRequest { }
    public partial class VerifySmtpSettingRequest { }

    /// <summary>
    /// AuditedService is the first of a run of enums declared without named members. Each holds 0
    /// by default or any cast integer, and Newtonsoft writes them as numbers unless a converter is
    /// added.
    /// </summary>
    public enum AuditedService { }
    /// <summary>
    /// Memberless as well; ConvertToString gives, for example, "2" for (EndpointDetectionStatus)2.
    /// </summary>
    public enum EndpointDetectionStatus { }
    /// <summary>
    /// No named members; default(Kind) is 0.
    /// </summary>
    public enum Kind { }
    /// <summary>
    /// No named members; the value is carried as its underlying integer.
    /// </summary>
    public enum MaintenanceState2 { }
    /// <summary>
    /// No named members; Enum.GetName returns null for every value of it.
    /// </summary>
    public enum OptionalServiceName { }
    /// <summary>
    /// No named members; default(QueryOption) is 0.
    /// </summary>
    public enum QueryOption { }
    /// <summary>
    /// No named members; any cast integer is accepted.
    /// </summary>
    public enum SolutionResourceType { }
    /// <summary>
    /// No named members; the default is 0.
    /// </summary>
    public enum TenantMigrationRole { }
}
