// Data types of the orchestration server's REST API (cloud) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AWSSubscriptionDto { }
    public partial class AzureSubscriptionDto { }
    public partial class CloudAddOrEditAWSSubscriptionRequest { }
    public partial class CloudAddOrEditAzureSubscriptionRequest { }
    public partial class CloudAddOrEditGCPSubscriptionRequest { }
    public partial class CloudPoolAndTemplateRequest { }
    public partial class CloudPoolDto
    {
        /// <summary>
        /// Nested subscription object. Because nulls are ignored on write, a pool built without a
        /// subscription produces JSON with no Subscription key at all. Reading a body that lacks
        /// the key leaves this property null.
        /// </summary>
        [JsonProperty("Subscription", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CloudServiceSubscriptionDto Subscription { get; set; }

        /// <summary>
        /// On ImageDto only Id is mapped, so a set MachineImage goes out as an object holding just
        /// its Id string.
        /// </summary>
        [JsonProperty("MachineImage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ImageDto MachineImage { get; set; }

        /// <summary>
        /// StringEnumConverter writes the member name, so SizeGroup.Small is sent as "Small" rather
        /// than 0. The nullable type lets an unset group be left out.
        /// </summary>
        [JsonProperty("MachineSizeGroup", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public SizeGroup? MachineSizeGroup { get; set; }

        [JsonProperty("MachineSize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MachineSize { get; set; }

        [JsonProperty("ResourceGroup", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ResourceGroupDto ResourceGroup { get; set; }

        /// <summary>
        /// Hosting has the single member Customer, so "Customer" is the only name this converter
        /// can write. A null value drops the key.
        /// </summary>
        [JsonProperty("Hosting", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Hosting? Hosting { get; set; }

        /// <summary>
        /// Provisioning.Auto is written as "Auto", and null leaves Provisioning out of the body.
        /// </summary>
        [JsonProperty("Provisioning", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Provisioning? Provisioning { get; set; }

        [JsonProperty("MaintenanceWindow", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public MaintenanceWindowDto MaintenanceWindow { get; set; }

        /// <summary>
        /// A set key is written as a Guid string; null keeps VpnGatewayKey out of the JSON.
        /// </summary>
        [JsonProperty("VpnGatewayKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? VpnGatewayKey { get; set; }
    }
    public partial class CloudPoolEditRequest { }
    public partial class CloudPoolRobotUnitPropertiesDto { }
    public partial class CloudSnapshotsAddRequest { }
    public partial class CloudTemplateDto
    {
        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable so that zero and unset stay apart: UnattendedSlots = 0 is written as
        /// "UnattendedSlots": 0, while null writes nothing for this key.
        /// </summary>
        [JsonProperty("UnattendedSlots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UnattendedSlots { get; set; }

        /// <summary>
        /// Follows the same rule as UnattendedSlots, so a template can send one slot count and
        /// leave out the other.
        /// </summary>
        [JsonProperty("AutomationCloudSlots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AutomationCloudSlots { get; set; }

        /// <summary>
        /// Uses the same Hosting enum and converter as CloudPoolDto.Hosting, so both types write
        /// "Customer" for the same value.
        /// </summary>
        [JsonProperty("Hosting", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Hosting? Hosting { get; set; }

        [JsonProperty("MaintenanceWindow", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public MaintenanceWindowDto MaintenanceWindow { get; set; }
    }
    public partial class GCPSubscriptionDto { }
    public partial class ODataValueOfIEnumerableOfCloudServiceSubscriptionDto { }
    public partial class ODataValueOfIEnumerableOfMachineSku { }
    public partial class ODataValueOfIEnumerableOfNetworkDto { }
    public partial class ODataValueOfIEnumerableOfRegionDto { }
    public partial class ODataValueOfIEnumerableOfResourceGroupDto { }
    public partial class ODataValueOfIEnumerableOfSnapshotDto { }
    public partial class ODataValueOfIEnumerableOfVirtualMachineInfoDto { }
    public partial class ODataValueOfIEnumerableOfVpnGatewayDto { }
    public partial class SnapshotDto { }
    public partial class SnapshotEditOrAddRequest { }
    public partial class VpnGatewayDto { }

    public partial class CloudServiceSubscriptionDto
    {
        /// <summary>
        /// Only Key is mapped on the subscription, so a pool's Subscription serializes as an object
        /// holding just this Guid.
        /// </summary>
        [JsonProperty("Key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? Key { get; set; }
    }

    public partial class ImageDto
    {
        [JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
    }

    public partial class ResourceGroupDto
    {
        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
    /// <summary>
    /// Customer is the only member, so it equals 0, which is also default(Hosting). A Hosting? left
    /// null is therefore the only way to tell "not given" apart from Customer.
    /// </summary>
    public enum Hosting { Customer }
    public enum JobStopStrategy { Kill }
    /// <summary>
    /// Small is 0 and default(SizeGroup), so a non-nullable SizeGroup that was never assigned
    /// already holds Small.
    /// </summary>
    public enum SizeGroup { Small }
    public enum Provisioning { Auto }
}
