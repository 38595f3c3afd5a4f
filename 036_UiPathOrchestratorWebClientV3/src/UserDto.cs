using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using UiPath.Orchestrator.Web.ClientV3.Helpers;

namespace UiPath.Orchestrator.Web.ClientV3
{

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class UserDto
    {
        private IDictionary<string, object> _additionalProperties;

        public static UserDto CreateRandom(IReadOnlyList<string> roles = null)
        {
            return new UserDto
            {
                MayHaveUserSession = true,
                MayHaveRobotSession = true,
                MayHavePersonalWorkspace = false,
                UserName = RandomResourceGenerator.RandomString(10),
                Name = RandomResourceGenerator.RandomString(10),
                Surname = RandomResourceGenerator.RandomString(10),
                EmailAddress = RandomResourceGenerator.RandomEmail(),
                Password = RandomResourceGenerator.RandomPassword(),
                RolesList = roles ?? new List<string> { "Administrator" }
            };
        }

        public static UserDto CreateRandomWithGroup()
        {
            return new UserDto
            {
                MayHaveUserSession = false,
                MayHaveRobotSession = false,
                UserName = RandomResourceGenerator.RandomString(10),
                Name = RandomResourceGenerator.RandomString(10),
                Password = RandomResourceGenerator.RandomPassword(),
                RolesList = new List<string>(),
                Type = UserType.DirectoryGroup,
                ProvisionType = UserProvisionType.Manual,
                MayHavePersonalWorkspace = false,
                MayHaveUnattendedSession = false,
            };
        }

        public static UserDto CreateRandomDirectoryUser()
        {
            return new UserDto
            {
                MayHaveUserSession = false,
                MayHaveRobotSession = false,
                UserName = RandomResourceGenerator.RandomString(10),
                Name = RandomResourceGenerator.RandomString(10),
                Password = RandomResourceGenerator.RandomPassword(),
                RolesList = new List<string>(),
                Type = UserType.DirectoryUser,
                ProvisionType = UserProvisionType.Manual,
                MayHavePersonalWorkspace = false,
                MayHaveUnattendedSession = false,
            };
        }

        public static UserDto CreateRandomWithoutRoles()
        {
            return new UserDto
            {
                MayHaveUserSession = true,
                MayHaveRobotSession = true,
                UserName = RandomResourceGenerator.RandomString(10),
                Name = RandomResourceGenerator.RandomString(10),
                Surname = RandomResourceGenerator.RandomString(10),
                EmailAddress = RandomResourceGenerator.RandomEmail(),
                Password = RandomResourceGenerator.RandomPassword(),
                RolesList = new List<string>()
            };
        }

        public static UserDto CreateRandomWithOU(IReadOnlyList<OrganizationUnitDto> organizationUnits)
        {
            return new UserDto
            {
                MayHaveUserSession = true,
                MayHaveRobotSession = true,
                UserName = RandomResourceGenerator.RandomString(10),
                Name = RandomResourceGenerator.RandomString(10),
                Surname = RandomResourceGenerator.RandomString(10),
                EmailAddress = RandomResourceGenerator.RandomEmail(),
                Password = RandomResourceGenerator.RandomPassword(),
                RolesList = new List<string> { "Administrator" },
                OrganizationUnits = organizationUnits
            };
        }

        public static UserDto CreateUserWithPersonalWorkspace(string username)
        {
            var user = CreateRandom();
            user.MayHavePersonalWorkspace = true;
            user.SetAttendedSettings(RobotType2.Attended.ToString(), username);
            return user;
        }

        public void SetAttendedSettings(string licenseType, string loginName)
        {
            MayHaveRobotSession = true;
            this.LicenseType = (licenseType == "null") ? null : Enum.TryParse(licenseType, out RobotType robotType) ? (RobotType?)robotType : null;
            RobotProvision = new AttendedRobotDto
            {
                RobotType = RobotType.NonProduction,
                UserName = loginName,
                ExecutionSettings = new ExecutionSettingsValues
                {
                    AdditionalProperties = new Dictionary<string, object>()
                }
            };
        }

        public void SetUnattendedSettings(string loginName, long? credentialStoreId, bool limitConcurrentExecution = false, bool withoutCredential = false)
        {
            MayHaveUnattendedSession = true;
            UnattendedRobot = new UnattendedRobotDto
            {
                UserName = withoutCredential ? null : loginName,
                Password = withoutCredential ? null : "test123",
                CredentialStoreId = credentialStoreId,
                CredentialType = withoutCredential ? CredentialType.None : CredentialType.Orchestrator,
                ExecutionSettings = new ExecutionSettingsValues
                {
                    AdditionalProperties = new Dictionary<string, object>()
                },
                LimitConcurrentExecution = limitConcurrentExecution,
            };
        }

        public void SetPersonalWorkspace()
        {
            MayHavePersonalWorkspace = true;
            if (!MayHaveRobotSession.HasValue || !MayHaveRobotSession.Value)
            {
                SetAttendedSettings(RobotType2.Attended.ToString(), $"uipath\\{UserName}");
            }
        }

        [JsonProperty("LastModificationTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? LastModificationTime { get; set; }

        [JsonProperty("LastModifierUserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? LastModifierUserId { get; set; }

        [JsonProperty("CreationTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? CreationTime { get; set; }

        [JsonProperty("CreatorUserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatorUserId { get; set; }

        [JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [StringLength(1024)]
        public string Name { get; set; }

        [JsonProperty("Surname", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [StringLength(1024)]
        public string Surname { get; set; }

        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        [JsonProperty("Domain", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Domain { get; set; }

        [JsonProperty("DirectoryIdentifier", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DirectoryIdentifier { get; set; }

        [JsonProperty("FullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }

        [JsonProperty("EmailAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [StringLength(256)]
        public string EmailAddress { get; set; }

        [JsonProperty("IsEmailConfirmed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [Obsolete("This property is deprecated. Do not use it anymore. Will be removed in future releases.")]
        public bool? IsEmailConfirmed { get; set; }

        [JsonProperty("LastLoginTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? LastLoginTime { get; set; }

        [JsonProperty("IsActive", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }

        [JsonProperty("AuthenticationSource", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AuthenticationSource { get; set; }

        [JsonProperty("Password", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Password { get; set; }

        [JsonProperty("IsExternalLicensed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsExternalLicensed { get; set; }

        [JsonProperty("UserRoles", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IReadOnlyList<UserRoleDto> UserRoles { get; set; }

        [JsonProperty("RolesList", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IReadOnlyList<string> RolesList { get; set; }

        [JsonProperty("LoginProviders", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IReadOnlyList<string> LoginProviders { get; set; }

        [JsonProperty("OrganizationUnits", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IReadOnlyList<OrganizationUnitDto> OrganizationUnits { get; set; }

        [JsonProperty("TenantId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TenantId { get; set; }

        [JsonProperty("TenancyName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TenancyName { get; set; }

        [JsonProperty("TenantDisplayName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TenantDisplayName { get; set; }

        [JsonProperty("TenantKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TenantKey { get; set; }

        [JsonProperty("Type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public UserType? Type { get; set; }

        [JsonProperty("ProvisionType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public UserProvisionType? ProvisionType { get; set; }

        [JsonProperty("LicenseType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public RobotType? LicenseType { get; set; }

        [JsonProperty("RobotProvision", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public AttendedRobotDto RobotProvision { get; set; }

        [JsonProperty("UnattendedRobot", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public UnattendedRobotDto UnattendedRobot { get; set; }

        [JsonProperty("NotificationSubscription", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [Obsolete("This property is deprecated. Use /api/alertsubscriptions instead")]
        public UserNotificationSubscription NotificationSubscription { get; set; }

        [JsonProperty("Key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Guid? Key { get; set; }

        [JsonProperty("MayHaveUserSession", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? MayHaveUserSession { get; set; }

        [JsonProperty("MayHaveRobotSession", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? MayHaveRobotSession { get; set; }

        [JsonProperty("MayHaveUnattendedSession", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? MayHaveUnattendedSession { get; set; }

        [JsonProperty("MayHavePersonalWorkspace", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? MayHavePersonalWorkspace { get; set; }

        [JsonProperty("RestrictToPersonalWorkspace", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? RestrictToPersonalWorkspace { get; set; }

        [JsonProperty("UpdatePolicy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public UpdatePolicyDto UpdatePolicy { get; set; }

        [JsonProperty("AccountId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountId { get; set; }

        [JsonProperty("HasOnlyInheritedPrivileges", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasOnlyInheritedPrivileges { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
}
