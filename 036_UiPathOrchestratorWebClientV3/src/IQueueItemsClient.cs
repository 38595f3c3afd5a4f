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

	
						/// <summary>Provides access to Queue Item.</summary>
	
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IQueueItemsClient
    {
        /// <summary>Returns a collection of Queue Items. 
        ///<p><b>Required Permissions (at least one)</b>: View Transactions</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfQueueItemDto>> GetAsync(System.Collections.Generic.IEnumerable<string> mandatoryPermissions = null, System.Collections.Generic.IEnumerable<string> atLeastOnePermissions = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Returns queue item information. 
        ///<p><b>Required Permissions (at least one)</b>: View Transactions</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueItemDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Deletes a specified queue item. 
        ///<p><b>Required Permissions (all)</b>: Delete Transactions</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Edits a queue transaction data payload
        ///<p><b>Required Permissions (all)</b>: Create Transactions</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, QueueItemDataDto queueItemDataDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetTransactionProgressAsync(long key, QueueSetTransactionProgressRequest transactionProgressParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfQueueItemDto>> GetItemProcessingHistoryAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<GetItemHasVideoRecordedResponseDto>> GetItemHasVideoRecordedAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets a given queue item.
        ///<p><b>Required Permissions (at least one)</b>: View Transactions</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueItemDto>> GetItemLastRetryAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueItemDto>> GetItemLastRetryByKeyAsync(System.Guid key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BulkOperationResponseDtoOfLong>> SetItemReviewStatusAsync(QueueSetItemReviewStatusRequest itemReviewStatusParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BulkOperationResponseDtoOfLong>> DeleteBulkAsync(QueueItemDeleteBulkRequest deleteBulkParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BulkOperationResponseDtoOfLong>> SetItemReviewerAsync(QueueSetItemReviewerRequest setReviewerBulkParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BulkOperationResponseDtoOfLong>> UnsetItemReviewerAsync(QueueUnsetItemReviewerRequest unsetReviewerBulkParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfSimpleUserDto>> GetReviewersAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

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
