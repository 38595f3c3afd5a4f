
namespace UiPath.Orchestrator.Web.ClientV3 {
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended." when an extension property is named ToJson.
    #pragma warning disable 114 // Disable "CS0114 'RootObject.ToJson()' hides inherited member 'Dto.ToJson()'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword." when an extension property is named ToJson.
    #pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 162 // Disable "CS0162 Unreachable code" for some generated code that may end in an infinite loop.
    #pragma warning disable 168 // Disable "CS0168 The variable 'VariableName' is declared but never used"
    #pragma warning disable 169 // Disable "CS0168 The private field 'FieldName' is declared but never used"
    #pragma warning disable 219 // Disable "CS0219 The variable 'VariableName' is assigned but its value is never used"
    #pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...)"
    #pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member"
    #pragma warning disable 8073
    #pragma warning disable 3016
    #pragma warning disable 8603
    #pragma warning disable 8604
    #pragma warning disable 8625

    /// <summary>
    /// Orchestrator users resource
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IUsersClient
    {
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserIdTypeCollectionDto>> GetUsersWithPermissionsAsync(GetUsersModel userModel, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="userId">User id.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserPrivileges>> GetUserPrivilegesAsync(long? userId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserPrivileges>> GetDirectoryUserPrivilegesAsync(string identifier = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExportModel>> ExportElevatedPrivilegesAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RevokeExplicitPrivilegesAsync(RevokeExplicitPrivilegesRequest request, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.View` `REST.API (GET /odata/Users)` `REST.API (GET /odata/Users/UiPath.Server.Configuration.OData.GetAll)`
        /// <br>
        /// Get all users
        /// </summary>
        /// <param name="expand">OData expand query parameter.</param>
        /// <param name="filter">OData filter query parameter.</param>
        /// <param name="orderby">OData order by query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfUserDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (PUT /odata/Users/UiPath.Server.Configuration.OData.Post)` `REST.API (POST /odata/Users)`
        /// <br>
        /// Adds a new user
        /// </summary>
        /// <param name="userDto">User payload.</param>
        /// <returns>Created</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserDto>> PostAsync(UserDto userDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.View` `REST.API (GET /odata/Users/UiPath.Server.Configuration.OData.GetById)` `REST.API (GET /odata/Users/{key})`
        /// <br>
        /// Gets a user by key
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (PUT /odata/Users/UiPath.Server.Configuration.OData.Post)` `REST.API (PUT /odata/Users/{key})`
        /// <br>
        /// Updates a resource partially by key
        /// </summary>
        /// <param name="userDto">User payload.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, UserDto userDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (PUT /odata/Users/UiPath.Server.Configuration.OData.Post)` `REST.API (PATCH /odata/Users/{key})`
        /// <br>
        /// Updates a resource partially by key
        /// </summary>
        /// <param name="userDto">User payload.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PatchAsync(long key, UserDto userDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Delete`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (DELETE /odata/Users/{key})`
        /// <br>
        /// Removes a user with a given id
        /// </summary>
        /// <returns>No Content</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.View` `REST.API (GET /odata/Users/GetUserId(userKey={userKey}))`
        /// <br>
        /// Gets the user id for a user key
        /// </summary>
        /// <param name="userKey">User key.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfLong>> GetUserIdAsync(string userKey, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (GET /odata/Users/UiPath.Server.Configuration.OData.GetCurrentPermissions)`
        /// <br>
        /// Retrieves the current user's permissions and the corresponding tenant id
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserPermissionsCollection>> GetCurrentPermissionsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserPermissionsExtended>> GetCurrentPermissionsExtendedAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// Retrieves the user's permissions (extended version which includes resource keys) and the corresponding tenant id
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfUserPermissionsExtended>> GetAllPermissionsExtendedAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.ToggleRole(key={key}))`
        /// <br>
        /// Toggle the role of a user
        /// </summary>
        /// <param name="toggleRoleParameters">Toggle role payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ToggleRoleAsync(long key, UsersToggleRoleRequest toggleRoleParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.AssignRoles(key={key}))`
        /// <br>
        /// Assign a list of roles to a user
        /// </summary>
        /// <param name="userAssignParameters">The user id and roles that will be assigned.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignRolesAsync(long key, UserAssignRolesRequest userAssignParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.ToggleOrganizationUnit(key={key}))`
        /// <br>
        /// Toggle the association of a user to an organization unit
        /// </summary>
        /// <param name="toggleOuParameters">Toggle OU payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ToggleOrganizationUnitAsync(long key, UsersToggleOrganizationUnitRequest toggleOuParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `ProfileSettings.View` `Users.View` `REST.API (GET /odata/Users/UiPath.Server.Configuration.OData.Me)`
        /// <br>
        /// Retrieves the current user
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UserDto>> GetCurrentUserAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExtendedUserDto>> GetCurrentUserExtendedAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `ProfileSettings` `ProfileSettings.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `ProfileSettings.Edit` `Users.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.ChangePassword(key={key}))`
        /// <br>
        /// Changes the password of the currently logged in user.
        /// </summary>
        /// <param name="changePasswordParameters">Change password payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ChangePasswordAsync(long key, ChangePasswordDto changePasswordParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `ProfileSettings` `ProfileSettings.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `ProfileSettings.Edit` `Users.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.UpdatePassword)`
        /// <br>
        /// Updates the password of the current user.
        /// </summary>
        /// <param name="updatePasswordParameters">Update password payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> UpdatePasswordAsync(UpdateUserPasswordDto updatePasswordParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.SetActive(key={key}))`
        /// <br>
        /// Sets a user as active or inactive
        /// </summary>
        /// <param name="setUserActiveParameters">Set user active or inactive payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetActiveAsync(long key, UsersSetActiveRequest setUserActiveParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `ProfileSettings.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.ChangeUserCulture(key={key}))`
        /// <br>
        /// Changes the current culture for an user.
        /// </summary>
        /// <param name="changeCultureParameters">User change culture payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ChangeUserCultureAsync(long key, UserChangeCultureRequest changeCultureParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `ProfileSettings.Edit` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.ChangeCulture)`
        /// <br>
        /// Changes the current culture for an user.
        /// </summary>
        /// <param name="changeCultureParameters">User change culture payload.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ChangeCultureAsync(UserChangeCultureRequest changeCultureParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Users` `Users.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `Users.View` `REST.API (POST /odata/Users/UiPath.Server.Configuration.OData.Validate)`
        /// <br>
        /// Validates if a list of user ids exists and returns a dictionary with the results
        /// </summary>
        /// <param name="userIds">The user ids.</param>
        /// <param name="expand">OData expand query parameter.</param>
        /// <param name="filter">OData filter query parameter.</param>
        /// <param name="orderby">OData order by query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIDictionaryOfLongAndBoolean>> ValidateAsync(System.Collections.Generic.IEnumerable<long> userIds, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

    }

    #pragma warning restore  1591
    #pragma warning restore  1573
    #pragma warning restore   472
    #pragma warning restore   114
    #pragma warning restore   108
    #pragma warning restore   162
    #pragma warning restore   219
    #pragma warning restore   168
    #pragma warning restore   169
    #pragma warning restore  8073
    #pragma warning restore  3016
    #pragma warning restore  8603
    #pragma warning restore  8604
    #pragma warning restore  8625
}
