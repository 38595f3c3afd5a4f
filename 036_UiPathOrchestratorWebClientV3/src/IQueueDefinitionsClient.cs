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

	
						/// <summary>Provides access to Queue Definition.</summary>
	
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IQueueDefinitionsClient
    {
        /// <summary>Returns a collection of queue definitions. 
        ///<p><b>Required Permissions (at least one)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfQueueDefinitionDto>> GetAsync(System.Collections.Generic.IEnumerable<string> mandatoryPermissions = null, System.Collections.Generic.IEnumerable<string> atLeastOnePermissions = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Adds a new queue definition. 
        ///<p><b>Required Permissions (all)</b>: Create Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueDefinitionDto>> PostAsync(QueueDefinitionDto queueDef = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Returns the queue definition identified by the specified key as a result. 
        ///<p><b>Required Permissions (at least one)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueDefinitionDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Updates the queue definition identified by the specifying key. 
        ///<p><b>Required Permissions (all)</b>: Edit Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, QueueDefinitionDto queueDefinitionDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Deletes a specified queue definition. 
        ///<p><b>Required Permissions (all)</b>: Delete Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the details of a queue by key. 
        ///<p><b>Required Permissions (at least one)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueDefinitionDto>> GetByKeyAsync(System.Guid identifier, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Export queue definition identified by key 
        ///<p><b>Required Permissions (at least one)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExportModel>> ExportAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get Json Schema for Queue or Transaction Item by type 
        ///<p><b>Required Permissions (at least one)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<FileResponse> GetJsonSchemaDefinitionAsync(long key, string jsonSchemaType, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ShareToFoldersAsync(QueueFoldersShareDto queueFoldersShareDto = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Retrieves queues in all folders 
        ///<p><b>Required Permissions (at least one)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfQueueDefinitionDto>> GetQueuesAcrossFoldersAsync(long? excludeFolderId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<AccessibleFoldersDto>> GetFoldersForQueueAsync(long id, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Returns a collection of queue definitions
        ///<p><b>Required Permissions (one of them)</b>: View Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfQueueListModel>> ListQueuesAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueGetModel>> GetQueueAsync(long id, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Adds a new queue definition
        ///<p><b>Required Permissions (all)</b>: Create Queues</p></summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<QueueDefinitionDto>> CreateQueueAsync(QueueCreateCommand command = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Updates the queue definition in the specific folder
        ///<p><b>Required Permissions (all)</b>: Edit Queues</p></summary>
        /// <returns>OK</returns>
        /// <exception cref="ODataError">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> EditQueueAsync(QueueEditCommand command = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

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
