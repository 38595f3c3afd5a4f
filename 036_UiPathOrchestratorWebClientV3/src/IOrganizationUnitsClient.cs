#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 'RaiseOnPropertyChanged(String)' hides inherited member 'dtoBase.RaiseOnPropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073: The result of the expression is always 'false' since a value of type 'T' is never equal to 'null' of type 'T?'"
#pragma warning disable 3016 // Disable "CS3016: Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603: Possible null reference return"
#pragma warning disable 8604 // Disable "CS8604: Possible null reference argument for parameter"
#pragma warning disable 8625 // Disable "CS8625: Cannot convert null literal to non-nullable reference type"
#pragma warning disable 8765 // Disable "CS8765: Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes)."

namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

	
						/// <summary>Manages the creation, removal and retrieval of the organization units.</summary>
	
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IOrganizationUnitsClient
    {
        /// <summary>Retrieves all organization units. 
        ///<p><b>Required Permissions (at least one)</b>: View Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfOrganizationUnitDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Add a new organization unit. 
        ///<p><b>Required Permissions (all)</b>: CreateUpdate Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<OrganizationUnitDto>> PostAsync(OrganizationUnitDto organizationUnit = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get a single organization unit by id. 
        ///<p><b>Required Permissions (at least one)</b>: View Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<OrganizationUnitDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Update details of an organization unit. 
        ///<p><b>Required Permissions (all)</b>: CreateUpdate Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<OrganizationUnitDto>> PutAsync(int key, OrganizationUnitDto organizationUnit = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete the organization unit with the given Id. 
        ///<p><b>Required Permissions (all)</b>: Delete Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Adds assigned users of that organization unit. Removes all other users of that organization unit that are not specified in
        ///the "setUsersParameter" body. 
        ///<p><b>Required Permissions (all)</b>: Administer Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetUsersAsync(int key, SetUsersRequest setUsersParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Retrieves all the users for a given organization unit.
        ///As the route is using the same name as the List method in Users controller, a .list suffix was added.
        ///The route collides with GET http://{{default-host}}/odata/ws/OrganizationUnits(2312312)
        ///It will search for a user with the key "Users.list"
        ///[UNDER-DEVELOPMENT] 
        ///<p><b>Required Permissions (at least one)</b>: View Users, View Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfUserDto>> GetUsersForUnitAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Retrieves the Ids for all the users for a given organization unit.
        ///As the route is using the same name as the Get method in Roles controller, a .list suffix was added.
        ///The route collides with GET http://{{default-host}}/odata/ws/OrganizationUnits(2312312)
        ///It will search for a role with the key "Users.list"
        ///[UNDER-DEVELOPMENT] 
        ///<p><b>Required Permissions (at least one)</b>: View Users, View Folders</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
		[System.Obsolete] // Operation has been deprecated across ALL versions
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfLong>> GetUserIdsForUnitAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

    }

}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  472
#pragma warning restore 1573
#pragma warning restore 1591
#pragma warning restore 8073
#pragma warning restore 3016
#pragma warning restore 8603
#pragma warning restore 8604
#pragma warning restore 8625
#pragma warning restore 8765
