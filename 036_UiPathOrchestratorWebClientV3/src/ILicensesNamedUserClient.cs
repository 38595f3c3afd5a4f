namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Named user licenses operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ILicensesNamedUserClient
    {
        /// <summary>
        /// Gets the named user licenses
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='robotType'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='top'>
        /// Used to specify how many items to return. Used for pagination.
        /// </param>
        /// <param name='skip'>
        /// Used to specify how many items to skip. Used for pagination.
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfLicenseNamedUserDto>> GetLicensesNamedUserAsync(RobotType robotType, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<int> top = default, System.Nullable<int> skip = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
