/*
 * Declares the contract for folder operations. Every method returns a task of a Microsoft.Rest
 * HttpOperationResponse, whose Body holds the typed result for the generic form, while the
 * non-generic form carries only the request and response. Most read operations take optional OData
 * options (select, expand, filter, orderby, top, skip, count) after their required arguments.
 * Every method ends with a cancellation token that defaults to none.
 */
namespace UiPath.Orchestrator.Web.ClientV3
{
    /// <summary>
    /// Folder operations of the orchestration server: folders by key and by page, the users of a
    /// folder, assigning and removing them, and the roles of a user.
    /// </summary>
    public partial interface IFoldersClient
    {
        /// <summary>
        /// The folder is identified by a Guid, whereas most other operations here take a long key.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<FolderDto>> GetByKeyAsync(System.Guid identifier, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Paging is done through the required skip and take arguments, so unlike the other reads
        /// there are no optional top and skip options. The list of expanded parent ids is required,
        /// and it has no default.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedFolderDto>> GetFoldersPageByExpandedparentidsAndSkipAndTakeAsync(int skip, int take, System.Collections.Generic.IEnumerable<long> expandedParentIds, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// includeInherited is required. includeAlertsEnabled is nullable, and leaving it null
        /// omits it from the call.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfUserRolesDto>> GetUsersForFolderAsync(long key, bool includeInherited, bool? includeAlertsEnabled = null, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes a folder id and returns search-user entries, which differ from the user-role
        /// entries returned by GetUsersForFolderAsync.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfSearchUserDto>> GetUsersToAssignAsync(long folderId, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// The request body defaults to null. The non-generic response means no typed result is
        /// read back.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignUsersAsync(FolderAssignUsersRequest assignUsersActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes the same request type as AssignDirectoryUserAsync below; only the operation called
        /// differs.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignDomainUserAsync(FolderAssignDomainUserRequest assignDomainUserActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Shares FolderAssignDomainUserRequest with AssignDomainUserAsync.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignDirectoryUserAsync(FolderAssignDomainUserRequest assignDomainUserActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes the folder key plus a RemoveUserFromFolderRequest body, which defaults to null.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RemoveUserFromFolderAsync(long key, RemoveUserFromFolderRequest removeUserFromFolderParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Same key argument as RemoveUserFromFolderAsync, but with a
        /// RemoveUserByKeyFromFolderRequest body instead.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RemoveUserFromFolderByKeyAsync(long key, RemoveUserByKeyFromFolderRequest removeUserByKeyFromFolderRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <summary>
        /// Requires username, skip and take. The directory object type and search text are optional
        /// and default to null, and there are no filter, orderby or count options.
        /// </summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserRoleAssignmentsDto>> GetAllRolesForUserAsync(string username, int skip, int take, DirectoryObjectType? type = null, string searchText = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
