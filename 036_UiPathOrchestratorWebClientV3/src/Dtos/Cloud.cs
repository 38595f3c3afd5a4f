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
    public partial class CloudPoolDto { }
    public partial class CloudPoolEditRequest { }
    public partial class CloudPoolRobotUnitPropertiesDto { }
    public partial class CloudSnapshotsAddRequest { }
    public partial class CloudTemplateDto { }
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
}
