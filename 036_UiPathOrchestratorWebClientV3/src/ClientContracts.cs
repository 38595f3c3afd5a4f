namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICloudServiceSubscriptionsClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCloudServiceSubscriptionDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<AzureSubscriptionDto>> AddAzureSubscriptionAsync(CloudAddOrEditAzureSubscriptionRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<AWSSubscriptionDto>> AddAWSSubscriptionAsync(CloudAddOrEditAWSSubscriptionRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<GCPSubscriptionDto>> AddGCPSubscriptionAsync(CloudAddOrEditGCPSubscriptionRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(System.Guid key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfResourceGroupDto>> ResourceGroupsAsync(System.Guid key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="location">location: string.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfImageDto>> ImagesAsync(System.Guid key, string location = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="location">location: string.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfNetworkDto>> NetworksAsync(System.Guid key, string location = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="location">location: string.</param>
        /// <param name="resourceGroup">resourceGroup: string.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfVirtualMachineInfoDto>> VirtualMachinesAsync(System.Guid key, string location = null, string resourceGroup = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRegionDto>> RegionsAsync(System.Guid key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="imageId">imageId: string.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfMachineSku>> MachineSkusAsync(System.Guid key, string imageId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<AzureSubscriptionDto>> EditAzureSubscriptionAsync(System.Guid key, CloudAddOrEditAzureSubscriptionRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<AWSSubscriptionDto>> EditAWSSubscriptionAsync(System.Guid key, CloudAddOrEditAWSSubscriptionRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<GCPSubscriptionDto>> EditGCPSubscriptionAsync(System.Guid key, CloudAddOrEditGCPSubscriptionRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICloudSnapshotsClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfSnapshotDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SnapshotDto>> GetByKeyAsync(System.Guid key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(System.Guid key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SnapshotDto>> EditAsync(System.Guid key, SnapshotEditOrAddRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SnapshotDto>> CreateFromVhdAsync(CloudSnapshotsAddRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICloudSystemImagesClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfImageDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfImageDto>> CommunityImagesAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICloudTemplatesClient
    {
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudTemplateDto>> GetAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, CloudTemplateDto cloudTemplateDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudTemplateDto>> CreatePoolAndTemplateAsync(CloudPoolAndTemplateRequest poolAndTemplateRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCloudMachineDto>> MachinesAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICloudVpnGatewaysClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfVpnGatewayDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: System.Guid.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<VpnGatewayDto>> GetByKeyAsync(System.Guid key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IConnectionsClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ConnectionDto>>> GetConnectionsAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICredentialStoresClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCredentialStoreDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Created</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CredentialStoreDto>> PostAsync(CredentialStoreDto credentialStoreDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CredentialStoreDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, CredentialStoreDto credentialStoreDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="forceDelete">forceDelete: bool?.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, bool? forceDelete = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> TestAsync(CredentialStoreTestRequestDto credentialStoreTestInputDto = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetDefaultStoreForResourceTypeAsync(long key, CredentialSetDefaultStoreForResourceTypeRequest defaultStoreActionParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfLong>> GetDefaultStoreForResourceTypeByResourcetypeAsync(CredentialStoreResourceType2 resourceType, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="proxyId">proxyId: long?.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfString>> GetAvailableCredentialStoreTypesAsync(long? proxyId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCredentialStoreResourceDto>> GetResourcesForCredentialStoreTypesAsync(long key, CredentialStoreResourceType2 resourceType, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCredentialsProxyResourceDto>> GetResourcesForCredentialsProxyResourceTypesAsync(long key, CredentialsProxyResourceType2 resourceType, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ICredentialsProxiesClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCredentialsProxyDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Created</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CredentialsProxyDto>> PostAsync(CredentialsProxyDto credentialsProxyDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CredentialsProxyDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, CredentialsProxyDto credentialsProxyDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="forceDelete">forceDelete: bool?.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, bool? forceDelete = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IDirectoryServiceClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="domain">domain: string.</param>
        /// <param name="prefix">prefix: string.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<DirectoryObjectDto>>> SearchForUsersAndGroupsAsync(SearchContext? searchContext = null, string domain = null, string prefix = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="domain">domain: string.</param>
        /// <param name="directoryIdentifier">directoryIdentifier: string.</param>
        /// <param name="userName">userName: string.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<long>> GetDomainUserIdAsync(string domain = null, string directoryIdentifier = null, string userName = null, UserType? userType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<DomainDto>>> GetDomainsAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="username">username: string.</param>
        /// <param name="domain">domain: string.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<DirectoryPermissionDto>>> GetDirectoryPermissionsAsync(string username = null, string domain = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IDocumentModuleClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExtractionResult>> ProcessExtractedDataAsync(ValidatedExtractedData extractionResult, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<RuleSetResult>>> EvaluateBusinessRulesAsync(EvaluateBusinessRulesData evaluateBusinessRulesData, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="taskId">taskId: long?.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SubmitOperationResultOfExceptionReport>> SubmitExceptionReportAsync(ExceptionReport exceptionReport, long? taskId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IEnvironmentsClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfEnvironmentDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Created</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<EnvironmentDto>> PostAsync(EnvironmentDto environment = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<EnvironmentDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, EnvironmentDto environment = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRobotDto>> GetRobotsForEnvironmentAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfLong>> GetRobotIdsForEnvironmentAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AddRobotAsync(long key, EnvironmentRobotRequest addRobotParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RemoveRobotAsync(long key, EnvironmentRobotRequest removeRobotParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetRobotsAsync(long key, EnvironmentsSetRobotsRequest setRobotsParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IErrorLogsMonitoringClient
    {
        /// <param name="tenantIdQuery">Tenant identifier on which to filter errors.</param>
        /// <param name="organizationUnitIdsQuery">Organization unit identifiers on which to filter errors.</param>
        /// <param name="timeFrameMinutesQuery">The period of this report, in minutes</param>
        /// <param name="entityIdsQuery">Strongly typed entity identifiers on which to filter errors.</param>
        /// <param name="afterTimeStamp">Timestamp to filter before</param>
        /// <param name="afterId">Identifier to filter before</param>
        /// <param name="beforeTimeStamp">Timestamp to filter before</param>
        /// <param name="beforeId">Identifier to filter before</param>
        /// <param name="limit">Limit the response to this amount of items</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ErrorLog>>> GetErrorLogsForRobotsAsync(int? robotType = null, long? environmentId = null, int? tenantIdQuery = null, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = null, int? timeFrameMinutesQuery = null, System.Collections.Generic.IEnumerable<long> entityIdsQuery = null, System.DateTimeOffset? afterTimeStamp = null, long? afterId = null, System.DateTimeOffset? beforeTimeStamp = null, long? beforeId = null, int? limit = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="environmentId">The identifier of the Orchestrator environment (folder) for which to return the processes' error logs</param>
        /// <param name="includeSubfolders">Toggle to include jobs from the entire folder hierarchy instead of returning only the ones in the specified folder. Defaults to true when EnvironmentId is null.</param>
        /// <param name="tenantIdQuery">Tenant identifier on which to filter errors.</param>
        /// <param name="organizationUnitIdsQuery">Organization unit identifiers on which to filter errors.</param>
        /// <param name="timeFrameMinutesQuery">The period of this report, in minutes</param>
        /// <param name="entityIdsQuery">Strongly typed entity identifiers on which to filter errors.</param>
        /// <param name="afterTimeStamp">Timestamp to filter before</param>
        /// <param name="afterId">Identifier to filter before</param>
        /// <param name="beforeTimeStamp">Timestamp to filter before</param>
        /// <param name="beforeId">Identifier to filter before</param>
        /// <param name="limit">Limit the response to this amount of items</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ErrorLog>>> GetErrorLogsForProcessesAsync(long? environmentId = null, bool? includeSubfolders = null, int? tenantIdQuery = null, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = null, int? timeFrameMinutesQuery = null, System.Collections.Generic.IEnumerable<long> entityIdsQuery = null, System.DateTimeOffset? afterTimeStamp = null, long? afterId = null, System.DateTimeOffset? beforeTimeStamp = null, long? beforeId = null, int? limit = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="includeSubfolders">Toggle to include jobs from the entire folder hierarchy instead of returning only the ones in the current folder. Defaults to true when the folder is null.</param>
        /// <param name="tenantIdQuery">Tenant identifier on which to filter errors.</param>
        /// <param name="organizationUnitIdsQuery">Organization unit identifiers on which to filter errors.</param>
        /// <param name="timeFrameMinutesQuery">The period of this report, in minutes</param>
        /// <param name="entityIdsQuery">Strongly typed entity identifiers on which to filter errors.</param>
        /// <param name="afterTimeStamp">Timestamp to filter before</param>
        /// <param name="afterId">Identifier to filter before</param>
        /// <param name="beforeTimeStamp">Timestamp to filter before</param>
        /// <param name="beforeId">Identifier to filter before</param>
        /// <param name="limit">Limit the response to this amount of items</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ErrorLog>>> GetErrorLogsForQueuesAsync(bool? includeSubfolders = null, int? tenantIdQuery = null, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = null, int? timeFrameMinutesQuery = null, System.Collections.Generic.IEnumerable<long> entityIdsQuery = null, System.DateTimeOffset? afterTimeStamp = null, long? afterId = null, System.DateTimeOffset? beforeTimeStamp = null, long? beforeId = null, int? limit = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BulkOperationResponseDtoOfLong>> DismissErrorsBulkAsync(System.Collections.Generic.IEnumerable<long> entityIds, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IExecutionMediaClient
    {
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExecutionMediaDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExecutionMediaDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="jobId">jobId: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<FileResponse> DownloadMediaByJobIdAsync(long jobId, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteMediaByJobIdAsync(ExecutionMediaDeleteMediaByJobIdRequest deleteMediaByJobParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IExportsClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="top">Limits the number of items returned from a collection.</param>
        /// <param name="skip">Excludes a specified number of items from the start of the returned collection.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExportModel>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExportModel>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="key">key: long.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetDownloadLinkAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <param name="filter">Filters the returned items based on a boolean statement.</param>
        /// <param name="orderby">Orders the result set by the specified criteria and direction.</param>
        /// <param name="count">Excludes/Includes the total count items within a collection.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<PrivilegeExportModel>>> GetRecentPrivilegeExportsAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IFeaturesClient
    {
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <param name="select">Limits the properties returned in the result.</param>
        /// <param name="expand">Adds the specified related entities (navigation properties) to the result set.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ResponseDictionaryDto>> GetFeatureFlagsAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IFolderMigrationClient
    {
        /// <param name="skip">skip: int?.</param>
        /// <param name="take">take: int?.</param>
        /// <param name="searchText">searchText: string.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PageResultDtoOfFolderDto>> GetFilterFoldersAsync(int? skip = null, int? take = null, string searchText = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ClassicMigrationCountersDto>> GetCountersAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="robotRunMode">robotRunMode: RobotRunMode?.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> CountUnmappedRobotsAsync(RobotRunMode? robotRunMode = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SaveRobotMappingAsync(RobotToUserMappingDto mappingDto, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BulkMigrationStatusDto>> GetStatusAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> MigrateTenantAsync(FolderMigrationOptions options, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RestartMigrationAsync(RestartMigrationRequest request, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="minTenantId">minTenantId: int?.</param>
        /// <param name="take">take: int?.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> CleanupEmptyClassicFoldersAsync(int? minTenantId = null, int? take = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
        /// <param name="minTenantId">minTenantId: int?.</param>
        /// <param name="take">take: int?.</param>
        /// <param name="api_version">Version of the API to use. It is specified in the URL.</param>
        /// <returns>Success</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> CleanupUnusedClassicFoldersAsync(int? minTenantId = null, int? take = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
