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

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IProcessesClient
    {
        /// <summary>Gets all processes from any feed where the user has View Packages permission on that feed</summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfProcessDto>> GetAsync(string searchTerm = null, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets all processes with a certain ID from any feed where the user has View Packages permission on that feed.</summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfProcessDto>> GetProcessVersionsAsync(string processId, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Returns all entry points for a given package.</summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfEntryPointDto>> GetPackageEntryPointsAsync(string key, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Return the main entry point for a given package.</summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<EntryPointDto>> GetPackageMainEntryPointAsync(string key, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete a specific package.</summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(string key, System.Guid? feedId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Download a specific package</summary>
        /// <returns>If the operation succeeds, the "value" key will contain a stream.</returns>
        System.Threading.Tasks.Task<FileResponse> DownloadPackageAsync(string key, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Uploads and publish given packages.</summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBulkItemDtoOfString>> UploadPackageAsync(System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, FileParameter file1 = null, FileParameter file2 = null, FileParameter file3 = null, FileParameter file4 = null, FileParameter file5 = null, FileParameter file6 = null, FileParameter file7 = null, FileParameter file8 = null, FileParameter file9 = null, FileParameter file = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Set the input / output mapping for process arguments.</summary>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetArgumentsAsync(ProcessesSetArgumentsRequest setArgumentsParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get the input / output mapping for process arguments. 
        ///<p><b>Required Permissions (at least one)</b>: View Package Process Mapping</p></summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ArgumentMetadata>> GetArgumentsAsync(string key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Retrieves project.json associated with a process.</summary>
        /// <returns>If the operation succeeds, the "value" key will contain a stream.</returns>
        System.Threading.Tasks.Task<FileResponse> GetProjectJsonAsync(string key, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Retrieves entry-points.json associated with a process.</summary>
        /// <returns>If the operation succeeds, the "value" key will contain a stream.</returns>
        System.Threading.Tasks.Task<FileResponse> GetEntryPointsJsonAsync(string key, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Retrieves extra metadata about the applications depended by a process.</summary>
        /// <returns>OK</returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> GetApplicationsMetadataAsync(string key, System.Guid? feedId = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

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
