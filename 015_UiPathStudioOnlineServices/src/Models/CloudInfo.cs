/*
 * Holds the organization, tenant and deployment details for a service connection, along with the
 * cloud and Service Fabric flags and the API version.
 */
namespace UiPath.Studio.OnlineServices.Models
{
    public class CloudInfo
    {
        public string OrganizationName { get; set; }

        public string OrganizationLogicalName { get; set; }

        public bool IsCloud { get; set; }

        public bool IsServiceFabric { get; set; }

        public string TenantId { get; set; }

        public string InstallationId { get; set; }

        public string TelemetryClusterId { get; set; }

        public Version ApiVersion { get; set; }
    }
}
