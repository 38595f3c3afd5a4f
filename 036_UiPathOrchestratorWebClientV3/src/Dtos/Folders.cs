// Data types of the orchestration server's REST API (folders) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AccessibleFoldersDto { }
    public partial class AttendedRobotDto
    {
        /// <summary>
        /// With nulls ignored, an attended robot sent without UserName carries no UserName key
        /// rather than "UserName": null.
        /// </summary>
        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        /// <summary>
        /// This is the RobotType enum with the one member NonProduction. The converter writes it as
        /// "NonProduction", and null leaves the key out.
        /// </summary>
        [JsonProperty("RobotType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotType? RobotType { get; set; }

        /// <summary>
        /// Nested object of type ExecutionSettingsValues, written in full when set and left out
        /// when null.
        /// </summary>
        [JsonProperty("ExecutionSettings", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ExecutionSettingsValues ExecutionSettings { get; set; }
    }
    public partial class BulkEnablePersonalWorkspacesDto { }
    public partial class BulkMigrationStatusDto { }
    public partial class ChangePasswordDto { }
    public partial class ClassicMigrationCountersDto { }
    public partial class DirectoryObjectDto { }
    public partial class DirectoryPermissionDto { }
    public partial class DomainDto { }
    public partial class ExtendedPersonalWorkspaceDto { }
    public partial class ExtendedUserDto { }
    public partial class FolderMigrationOptions { }
    public partial class GetUsersModel { }
    public partial class ODataValueOfIDictionaryOfLongAndBoolean { }
    public partial class ODataValueOfIEnumerableOfLicenseNamedUserDto { }
    public partial class ODataValueOfIEnumerableOfOrganizationUnitDto { }
    public partial class ODataValueOfIEnumerableOfPermissionDto { }
    public partial class ODataValueOfIEnumerableOfPersonalWorkspaceDto { }
    public partial class ODataValueOfIEnumerableOfRoleDto { }
    public partial class ODataValueOfIEnumerableOfUserDto { }
    public partial class ODataValueOfIEnumerableOfUserPermissionsExtended { }
    public partial class ODataValueOfListOfPersonalWorkspaceDto { }
    public partial class OrganizationUnitDto { }
    public partial class PageResultDtoOfFolderDto { }
    public partial class PersonalWorkspaceCreateOrphanedRequest { }
    public partial class PersonalWorkspaceDto { }
    public partial class PersonalWorkspacesConvertToFolderRequest { }
    public partial class RestartMigrationRequest { }
    public partial class RevokeExplicitPrivilegesRequest { }
    public partial class RobotToUserMappingDto { }
    public partial class RobotUserDto { }
    public partial class RoleAssignmentsSnapshot { }
    public partial class RoleDto { }
    public partial class SetUsersRequest { }
    public partial class UnattendedRobotDto
    {
        /// <summary>
        /// Uses the same JSON key as AttendedRobotDto.UserName, so both robot types name this
        /// payload field the same way.
        /// </summary>
        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        /// <summary>
        /// Sent as a plain JSON string when set. A null Password leaves the key out, so the body
        /// then holds no password field at all.
        /// </summary>
        [JsonProperty("Password", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Password { get; set; }

        /// <summary>
        /// This is long? rather than long: a store id of 0 is written as 0, while null leaves
        /// CredentialStoreId out.
        /// </summary>
        [JsonProperty("CredentialStoreId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CredentialStoreId { get; set; }

        /// <summary>
        /// The converter writes the CredentialType member name instead of its number; null keeps
        /// the key out.
        /// </summary>
        [JsonProperty("CredentialType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public CredentialType? CredentialType { get; set; }

        [JsonProperty("ExecutionSettings", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ExecutionSettingsValues ExecutionSettings { get; set; }

        /// <summary>
        /// A nullable bool gives three states on write: true and false are both sent explicitly,
        /// and only null leaves LimitConcurrentExecution out.
        /// </summary>
        [JsonProperty("LimitConcurrentExecution", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? LimitConcurrentExecution { get; set; }
    }
    public partial class UpdateUserPasswordDto { }
    public partial class UserAssignRolesRequest { }
    public partial class UserChangeCultureRequest { }
    public partial class UserIdTypeCollectionDto { }
    public partial class UserNotificationSubscription { }
    public partial class UserPermissionsCollection { }
    public partial class UserPermissionsExtended { }
    public partial class UserPrivileges { }
    public partial class UserRoleDto { }
    public partial class UsersSetActiveRequest { }
    public partial class UsersToggleOrganizationUnitRequest { }
    public partial class UsersToggleRoleRequest { }

    public enum RobotRunMode { }
    public enum SearchContext { }
    /// <summary>
    /// Manual is the only member, so it is 0 and the type's default.
    /// </summary>
    public enum UserProvisionType { Manual }
    /// <summary>
    /// DirectoryGroup is 0 and DirectoryUser is 1, so a default UserType reads as DirectoryGroup.
    /// </summary>
    public enum UserType { DirectoryGroup, DirectoryUser }

    public partial class FolderDto
    {
        /// <summary>
        /// The folder identity comes in two forms, a numeric Id and a Guid Key. Both are nullable,
        /// so a body that lacks either leaves it null.
        /// </summary>
        [JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("Key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? Key { get; set; }

        [JsonProperty("DisplayName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Kept as a string separate from DisplayName; the two are read and written independently
        /// of each other.
        /// </summary>
        [JsonProperty("FullyQualifiedName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FullyQualifiedName { get; set; }

        /// <summary>
        /// A payload with no ParentId key and one with "ParentId": null both leave this null on
        /// read.
        /// </summary>
        [JsonProperty("ParentId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ParentId { get; set; }
    }

    public partial class ExtendedFolderDto : FolderDto { }

    public partial class ODataValueOfIEnumerableOfExtendedFolderDto
    {
        /// <summary>
        /// The lower-case JSON key "value" maps to the Value property, so a body such as {"value":
        /// [ ... ]} fills this list. Each element is an ExtendedFolderDto and carries the five
        /// members it inherits from FolderDto.
        /// </summary>
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<ExtendedFolderDto> Value { get; set; }
    }

    public partial class UserRolesDto
    {
        /// <summary>
        /// UserId and UserName both identify the user. Either may be missing from a response, and
        /// it then stays null.
        /// </summary>
        [JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        /// <summary>
        /// Role names as strings. An empty list is written as [] while null leaves Roles out, so
        /// the two differ on the wire.
        /// </summary>
        [JsonProperty("Roles", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<string> Roles { get; set; }
    }

    public partial class ODataValueOfIEnumerableOfUserRolesDto
    {
        /// <summary>
        /// Wraps UserRolesDto items under the same "value" key as the folder list above.
        /// </summary>
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<UserRolesDto> Value { get; set; }
    }

    public partial class SearchUserDto
    {
        /// <summary>
        /// Id, Key and UserName are mapped separately. A search result may fill any subset of them,
        /// and the rest read as null.
        /// </summary>
        [JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("Key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? Key { get; set; }

        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }
    }

    public partial class ODataValueOfIEnumerableOfSearchUserDto
    {
        /// <summary>
        /// The same "value" wrapping as the other OData lists, here holding SearchUserDto items.
        /// </summary>
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<SearchUserDto> Value { get; set; }
    }

    public partial class UserRoleAssignmentsDto
    {
        /// <summary>
        /// Has the same three members and JSON keys as UserRolesDto, declared as a separate type.
        /// </summary>
        [JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }

        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        [JsonProperty("Roles", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<string> Roles { get; set; }
    }

    public partial class FolderAssignUsersRequest
    {
        /// <summary>
        /// Id lists are sent as JSON arrays. For example, FolderIds [1, 2] with UserIds [7] and
        /// Roles null gives {"FolderIds":[1,2],"UserIds":[7]}, because a null Roles is dropped.
        /// </summary>
        [JsonProperty("FolderIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<long> FolderIds { get; set; }

        [JsonProperty("UserIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<long> UserIds { get; set; }

        [JsonProperty("Roles", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<string> Roles { get; set; }
    }

    public partial class FolderAssignDomainUserRequest
    {
        /// <summary>
        /// Targets one folder by FolderId and one user by UserName rather than by lists of ids. A
        /// null FolderId is left out of the request.
        /// </summary>
        [JsonProperty("FolderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? FolderId { get; set; }

        [JsonProperty("UserName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserName { get; set; }

        /// <summary>
        /// The same role-name list as in FolderAssignUsersRequest; null leaves it out.
        /// </summary>
        [JsonProperty("Roles", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IReadOnlyList<string> Roles { get; set; }
    }

    public partial class RemoveUserFromFolderRequest
    {
        /// <summary>
        /// Identifies the user to remove by numeric id; RemoveUserByKeyFromFolderRequest carries a
        /// Guid instead.
        /// </summary>
        [JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }
    }

    public partial class RemoveUserByKeyFromFolderRequest
    {
        /// <summary>
        /// The Guid-keyed form of the removal request; null leaves UserKey out of the body.
        /// </summary>
        [JsonProperty("UserKey", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? UserKey { get; set; }
    }

    /// <summary>
    /// Declares no members, so Enum.IsDefined is false even for 0 and any value has to come from a
    /// numeric cast.
    /// </summary>
    public enum DirectoryObjectType { }
}
