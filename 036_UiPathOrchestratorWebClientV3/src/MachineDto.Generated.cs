
namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class MachineDto : ITaggableEntityDto
    {
        private const string RobotVersionHeaderName = "X-ROBOT-VERSION";
        private const string RobotLicenseKeyHeader = "X-ROBOT-LICENSE";
        private const string RobotAgentHeader = "X-ROBOT-AGENT";
        private const string RobotMachineHeader = "X-ROBOT-MACHINE";

        private static System.Version Firefly3 = new System.Version(18, 3);
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        public static MachineDto CreateRandom(bool upperLicenseKey = false)
        {
            var generatedGuid = System.Guid.NewGuid().ToString();

            return new MachineDto
            {
                Name = $"machine-{Helpers.RandomResourceGenerator.RandomString(6)}",

                LicenseKey = upperLicenseKey ? generatedGuid.ToUpperInvariant() : generatedGuid
            };
        }

        public static CloudTemplateDto CreateRandomCloudTemplate(int unattendedSlots = 1, int automationCloudSlots = 0)
        {
            return new CloudTemplateDto
            {
                UnattendedSlots = unattendedSlots,
                AutomationCloudSlots = automationCloudSlots,
                Name = Helpers.RandomResourceGenerator.RandomAlphabeticNumericString(length: 15),
                Hosting = Hosting.Customer,
                MaintenanceWindow = new MaintenanceWindowDto
                {
                    Duration = 30,
                    Enabled = false,
                    JobStopStrategy = JobStopStrategy.Kill,
                    TimezoneId = "GMT Standard Time",
                    CronExpression = "0 0 0 1 1 ?"
                }
            };
        }

        public static CloudPoolDto CreateRandomCloudPool()
        {
            return new CloudPoolDto
            {
                Subscription = new CloudServiceSubscriptionDto
                {
                    Key = System.Guid.NewGuid()
                },
                MachineImage = new ImageDto
                {
                    Id = Helpers.RandomResourceGenerator.RandomAlphabeticNumericString(length: 15)
                },
                MachineSizeGroup = SizeGroup.Small,
                MachineSize = "ng-small",
                ResourceGroup = new ResourceGroupDto
                {
                    Name = "azure-rg"
                },
                Hosting = Hosting.Customer,
                Provisioning = Provisioning.Auto,
                MaintenanceWindow = new MaintenanceWindowDto
                {
                    Duration = 30,
                    Enabled = false,
                    JobStopStrategy = JobStopStrategy.Kill,
                    TimezoneId = "GMT Standard Time",
                    CronExpression = "0 0 0 1 1 ?"
                },
                VpnGatewayKey = System.Guid.NewGuid()
            };
        }

        public static MachineDto CreateRandomTemplate(
            MachineScope scope = MachineScope.Default,
            int headlessSlots = 1,
            int nonProductionSlots = 1,
            int unattendedSlots = 1,
            int testAutomationSlots = 1,
            System.Collections.Generic.IReadOnlyList<RobotUserDto>? robotUsers = null)
        {
            return new MachineDto
            {
                Name = $"template-{Helpers.RandomResourceGenerator.RandomString(6)}",
                Type = MachineType.Template,
                HeadlessSlots = headlessSlots,
                NonProductionSlots = nonProductionSlots,
                UnattendedSlots = unattendedSlots,
                Scope = scope,
                TestAutomationSlots = testAutomationSlots,
                LicenseKey = System.Guid.NewGuid().ToString(),
                RobotUsers = robotUsers
            };
        }

        public static MachineDto CreateRandomServerless()
        {
            return new MachineDto
            {
                Name = $"serverless-{Helpers.RandomResourceGenerator.RandomString(6)}",
                LicenseKey = System.Guid.NewGuid().ToString(),
                Description = "Aks",
                Type = MachineType.Template,
                Scope = MachineScope.Serverless,
                UnattendedSlots = 1,
                TargetFramework = MachineTargetFramework.Portable,
                AutomationType = Orchestrator.Web.ClientV3.AutomationType.Any
            };
        }

        /// <summary>
        /// Returns a dictionary with the required headers and their respective values.
        /// </summary>
        /// <param name="version">
        /// Optional parameter specifying the version of the bot. If not supplied the default Firefly version will be used.
        /// </param>
        /// <param name="robotAgent">
        /// Optional parameter specifying the agent version of the bot.
        /// </param>
        public System.Collections.Generic.Dictionary<string, string> GetRobotHeaders(string? version = null, string? robotAgent = null)
        {
            var pseudoRobot = new RobotDto
            {
                MachineName = this.Name,
                LicenseKey = this.LicenseKey,
            };

            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                { RobotVersionHeaderName, version ?? Firefly3.ToString() },
                { RobotMachineHeader, pseudoRobot.MachineName },
                { RobotLicenseKeyHeader, pseudoRobot.LicenseKey }
            };

            if (!string.IsNullOrEmpty(robotAgent))
            {
                headers.Add(RobotAgentHeader, robotAgent);
            }

            return headers;
        }

        [Newtonsoft.Json.JsonProperty("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [Newtonsoft.Json.JsonProperty("LicenseKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(255)]
        public string LicenseKey { get; set; }

        [Newtonsoft.Json.JsonProperty("Name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.StringLength(450)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("Description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(500)]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("Type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MachineType? Type { get; set; }

        [Newtonsoft.Json.JsonProperty("Scope", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MachineScope? Scope { get; set; }

        [Newtonsoft.Json.JsonProperty("NonProductionSlots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NonProductionSlots { get; set; }

        [Newtonsoft.Json.JsonProperty("UnattendedSlots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnattendedSlots { get; set; }

        [Newtonsoft.Json.JsonProperty("HeadlessSlots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HeadlessSlots { get; set; }

        [Newtonsoft.Json.JsonProperty("TestAutomationSlots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TestAutomationSlots { get; set; }

        [Newtonsoft.Json.JsonProperty("AutomationCloudSlots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutomationCloudSlots { get; set; }

        [Newtonsoft.Json.JsonProperty("AutomationCloudTestAutomationSlots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutomationCloudTestAutomationSlots { get; set; }

        [Newtonsoft.Json.JsonProperty("Key", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? Key { get; set; }

        [Newtonsoft.Json.JsonProperty("EndpointDetectionStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EndpointDetectionStatus? EndpointDetectionStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("RobotVersions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<MachinesRobotVersionDto> RobotVersions { get; set; }

        [Newtonsoft.Json.JsonProperty("RobotUsers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<RobotUserDto> RobotUsers { get; set; }

        [Newtonsoft.Json.JsonProperty("AutomationType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AutomationType? AutomationType { get; set; }

        [Newtonsoft.Json.JsonProperty("TargetFramework", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MachineTargetFramework? TargetFramework { get; set; }

        [Newtonsoft.Json.JsonProperty("ServerlessLicensingModel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MachineServerlessLicensingModel? ServerlessLicensingModel { get; set; }

        [Newtonsoft.Json.JsonProperty("UpdatePolicy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public UpdatePolicyDto UpdatePolicy { get; set; }

        [Newtonsoft.Json.JsonProperty("ClientSecret", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClientSecret { get; set; }

        [Newtonsoft.Json.JsonProperty("Tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }

        [Newtonsoft.Json.JsonProperty("MaintenanceWindow", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MaintenanceWindowDto MaintenanceWindow { get; set; }

        [Newtonsoft.Json.JsonProperty("VpnSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MachineVpnSettingsDto VpnSettings { get; set; }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
}
