// Data types of the orchestration server's REST API (folders) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AccessibleFoldersDto { }
    public partial class AttendedRobotDto { }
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
    public partial class UnattendedRobotDto { }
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
    public enum UserProvisionType { }
    public enum UserType { }
}
