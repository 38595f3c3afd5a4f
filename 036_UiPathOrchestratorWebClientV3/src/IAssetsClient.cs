using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Orchestrator.Web.ClientV3
{
    /// <summary>
    /// Handle CRUD operations for <see cref="Microsoft.AspNetCore.OData.Query.With{TEntity}" />
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IAssetsClient
    {
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="top">Show only the first n items.</param>
        /// <param name="skip">Skip the first n items.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfAssetDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="assetDto"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.AssetDto>> PostAsync(UiPath.Orchestrator.Web.ClientV3.AssetDto assetDto = default (UiPath.Orchestrator.Web.ClientV3.AssetDto), string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="top">Show only the first n items.</param>
        /// <param name="skip">Skip the first n items.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfAssetDto>> GetFilteredAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.AssetDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key"></param>
        /// <param name="assetDto"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>No content, resource updated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, UiPath.Orchestrator.Web.ClientV3.AssetDto assetDto = default (UiPath.Orchestrator.Web.ClientV3.AssetDto), string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>No content, resource deleted</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="identifier">The identifier.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="top">Show only the first n items.</param>
        /// <param name="skip">Skip the first n items.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.AssetDto>> GetByKeyAsync(System.Guid identifier, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="robotId"></param>
        /// <param name="assetName"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.UserAssetDto>> GetRobotAssetAsync(string robotId, string assetName, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="robotAssetParameters">Request parameters</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.UserAssetDto>> GetRobotAssetByNameForRobotKeyAsync(UiPath.Orchestrator.Web.ClientV3.AssetsGetRobotByNameAndKeyRequest robotAssetParameters = default (UiPath.Orchestrator.Web.ClientV3.AssetsGetRobotByNameAndKeyRequest), string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="robotId"></param>
        /// <param name="assetName"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.UserAssetDto>> GetRobotAssetByRobotIdAsync(long robotId, string assetName, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="actionParameters"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetRobotAssetByRobotKeyAsync(UiPath.Orchestrator.Web.ClientV3.AssetsSetRobotAssetsByKeyRequest actionParameters = default (UiPath.Orchestrator.Web.ClientV3.AssetsSetRobotAssetsByKeyRequest), string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="assetFoldersShareDto">Folders to share to.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>No Content - share request processed successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ShareToFoldersAsync(UiPath.Orchestrator.Web.ClientV3.AssetFoldersShareDto assetFoldersShareDto = default (UiPath.Orchestrator.Web.ClientV3.AssetFoldersShareDto), string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="excludeFolderId">The folder where the current user has the permissions to manage the assets</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="top">Show only the first n items.</param>
        /// <param name="skip">Skip the first n items.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfAssetDto>> GetAssetsAcrossFoldersAsync(long? excludeFolderId = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="id"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>OK - Information available</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.AccessibleFoldersDto>> GetFoldersForAssetAsync(long id, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
