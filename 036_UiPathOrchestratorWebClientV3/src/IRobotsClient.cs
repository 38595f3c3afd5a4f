namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IRobotsClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRobotDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotDto>> PostAsync(RobotDto robotDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedRobotDto>> GetConfiguredRobotsAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(long key, RobotDto robotDto = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PatchAsync(long key, RobotDto robotDelta = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRobotsFromFolderModel>> GetRobotsFromFolderAsync(long folderId, long? machineId = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteBulkAsync(RobotDeleteBulkRequest robotsDeleteBulk = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ConvertToFloatingAsync(RobotsConvertToFloatingRequest convertToFloatingParams = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfKeyValuePairOfStringAndString>> GetMachineNameToLicenseKeyMappingsAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfString>> GetUsernamesAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRobotDto>> GetRobotsForProcessAsync(string processId, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ToggleEnabledStatusAsync(RobotsToggleEnabledStatusRequest toggleEnabledRobotsParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedRobotDto>> GetFolderRobotsAsync(long folderId, long machineId, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedRobotDto>> FindAllAcrossFoldersAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

    }
}
