#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended." when an extension method extends a class.
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword." when an extension method extends a class.
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?' / 'bool' is never equal to 'null' of type 'bool?'
#pragma warning disable 612 // Disable "CS0612 'member' is obsolete" for reading and writing [Obsolete] properties.
#pragma warning disable 649 // Disable "CS0169 The field 'x' is never assigned to.' for unused fields in records."
#pragma warning disable 1573 // Disable "CS0591 Invalid value for argument to 'System.CodeDom.Compiler.GeneratedCodeAttribute' attribute" for hashes containing slashes.
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member 'type_or_member'"
#pragma warning disable 8073 // Disable "CS8073 The result of the expression is always 'false' since a value of type `T` is never equal to 'null' of type 'T?'"
#pragma warning disable 3016 // Disable "CS3016 Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603 Possible null reference return"

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#nullable enable

namespace UiPath.Orchestrator.Web.ClientV3
{

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IAutomationSolutionsClient
    {
        /// <summary>
        /// Generates a package metadata
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetMetadataAsync(string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Generates a package metadata
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetMetadata2Async(string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get primary resource key translations, filtered by language
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyDictionary<string, string>>> GetTranslationsAsync(string? lang = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get primary resource key translations, filtered by language
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyDictionary<string, string>>> GetTranslations2Async(string? lang = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Set solution deployment state
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <param name="state">Desired state</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetStateAsync(System.Guid? deploymentKey = null, string? instanceId = null, System.Guid? rootFolderKey = null, InstallState? state = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Install the solution given a package
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="action">Defines the type of solution validation</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionResult>> InstallAsync(System.IO.Stream? body = null, System.Guid? deploymentKey = null, string? instanceId = null, SolutionDeploymentAction? action = null, System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Uninstall the solution given a package
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="rollback">Rollback changes</param>
        /// <param name="action">Defines the type of solution validation</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionResult>> UninstallAsync(ResourceIdentifiersOfUninstallResourceIdentifier resourceIdentifiers, System.Guid? deploymentKey = null, string? instanceId = null, bool? rollback = null, SolutionDeploymentAction? action = null, System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Set solution deployment state
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <param name="state">Desired state</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetState2Async(System.Guid? deploymentKey = null, string? instanceId = null, System.Guid? rootFolderKey = null, InstallState? state = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Install the solution given a package
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="action">Defines the type of solution validation</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionResult>> Install2Async(System.IO.Stream? body = null, System.Guid? deploymentKey = null, string? instanceId = null, SolutionDeploymentAction? action = null, System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Uninstall the solution given a package
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="rollback">Rollback changes</param>
        /// <param name="action">Defines the type of solution validation</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionResult>> Uninstall2Async(ResourceIdentifiersOfUninstallResourceIdentifier resourceIdentifiers, System.Guid? deploymentKey = null, string? instanceId = null, bool? rollback = null, SolutionDeploymentAction? action = null, System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export the specified solution resources
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ExportAsync(ResourceIdentifiersOfExportResourceIdentifier exportResources, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export the specified solution resources
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> Export2Async(ResourceIdentifiersOfExportResourceIdentifier exportResources, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a solution package
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="action">Defines the type of solution validation</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ActionValidationResult>> ValidateAsync(System.IO.Stream? body = null, System.Guid? deploymentKey = null, System.Guid? rootFolderKey = null, SolutionDeploymentAction? action = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Validate a solution package
        /// </summary>
        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="action">Defines the type of solution validation</param>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ActionValidationResult>> Validate2Async(System.IO.Stream? body = null, System.Guid? deploymentKey = null, System.Guid? rootFolderKey = null, SolutionDeploymentAction? action = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Look-up solution resource dependencies
        /// </summary>
        /// <param name="search">Search query</param>
        /// <param name="take">Optional. The number of returned items (default value: 1000; maximum value: 25000).
        /// 
        /// </param>
        /// <param name="skip">Optional. The offset for the first item. Use in combination with `take` to apply pagination.
        /// 
        /// </param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<LookupResponse>> LookupAsync(Kind? kind = null, SolutionResourceType? type = null, QueryOption? queryOption = null, string? search = null, int? skip = null, int? take = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Look-up solution resource dependencies
        /// </summary>
        /// <param name="search">Search query</param>
        /// <param name="take">Optional. The number of returned items (default value: 1000; maximum value: 25000).
        /// 
        /// </param>
        /// <param name="skip">Optional. The offset for the first item. Use in combination with `take` to apply pagination.
        /// 
        /// </param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<LookupResponse>> Lookup2Async(Kind? kind = null, SolutionResourceType? type = null, QueryOption? queryOption = null, string? search = null, int? skip = null, int? take = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="path">The path where folders will be created.
        /// 
        /// </param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionFolders>> CreateFoldersAsync(System.Collections.Generic.IEnumerable<string> foldersFullyQualifiedNames, System.Guid? path = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="path">The path where folders will be created.
        /// 
        /// </param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionFolders>> CreateFolders2Async(System.Collections.Generic.IEnumerable<string> foldersFullyQualifiedNames, System.Guid? path = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Assigns user search folder to a root folder
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignUserAsync(FolderAssignment assignment, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Assigns user search folder to a root folder
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> AssignUser2Async(FolderAssignment assignment, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<FolderValidationResult>> ValidateInstallationFolderAsync(System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<FolderValidationResult>> ValidateInstallationFolder2Async(System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a root folder
        /// </summary>
        /// <param name="deploymentKey">Optional. Deployment key</param>
        /// <param name="instanceId">Optional. Instance ID of the deployment</param>
        /// <param name="folderKey">Optional. Key of the folder. If not provided will be found via the instance Id</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteRootFolderAsync(System.Guid? deploymentKey = null, string? instanceId = null, System.Guid? folderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a root folder
        /// </summary>
        /// <param name="deploymentKey">Optional. Deployment key</param>
        /// <param name="instanceId">Optional. Instance ID of the deployment</param>
        /// <param name="folderKey">Optional. Key of the folder. If not provided will be found via the instance Id</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteRootFolder2Async(System.Guid? deploymentKey = null, string? instanceId = null, System.Guid? folderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Executes folder update operations for the current deployment
        /// </summary>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionFolders>> UpdateFoldersAsync(SolutionUpdateFoldersRequest solutionUpdateFoldersRequest, System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Executes folder update operations for the current deployment
        /// </summary>
        /// <param name="rootFolderKey">Root folder key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionFolders>> UpdateFolders2Async(SolutionUpdateFoldersRequest solutionUpdateFoldersRequest, System.Guid? rootFolderKey = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionFolders>> DeleteFoldersAsync(SolutionDeleteFoldersRequest request, System.Guid? deploymentKey = null, string? instanceId = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="deploymentKey">Deployment key</param>
        /// <param name="instanceId">Instance Id</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SolutionFolders>> DeleteFolders2Async(SolutionDeleteFoldersRequest request, System.Guid? deploymentKey = null, string? instanceId = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IAutopilotForRobotsDataClient
    {
        /// <summary>
        /// Lists job's files in autopilot blob storage
        /// </summary>
        /// <param name="jobKey">Job key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BlobFileDto>>> ListFilesAsync(System.Guid jobKey, string? directoryPrefix = null, string? fileNameGlob = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes all job's artifacts and storage folder
        /// </summary>
        /// <param name="jobKey">Job key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> CleanupAsync(System.Guid jobKey, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a URI for downloading directory from a job in autopilot blob storage
        /// </summary>
        /// <param name="jobKey">Job key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetReadDirUriAsync(System.Guid jobKey, string? directoryPrefix = null, int? expiryInMinutes = null, string? contentType = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a URI for uploading directory to a job in autopilot blob storage
        /// </summary>
        /// <param name="jobKey">Job key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetWriteDirUriAsync(System.Guid jobKey, string? directoryPrefix = null, int? expiryInMinutes = null, string? contentType = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a URI for uploading a file to a job in autopilot blob storage
        /// </summary>
        /// <param name="jobKey">Job key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetWriteUriAsync(System.Guid jobKey, string? fileName = null, string? contentType = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates archive from a job folder
        /// </summary>
        /// <param name="jobKey">Job key</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ZipAsync(System.Guid jobKey, string? directoryPrefix = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IBackgroundTaskClient
    {
        /// <summary>
        /// Gets information about tasks grouped by Correlation ID
        /// </summary>
        /// <param name="backgroundTaskQueue">If not filled or NotSet, will get the queue from where the task is retrieved. It may happen that, while looking for a queue, a task is not found. If specified queue is different from some specific options (Unknown, NotSet, None, Default, Migrations, Licensing), an exception will be raised</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BackgroundTaskCount>> GetTaskCountByCorrelationIdAsync(BackgroundTaskQueueName? backgroundTaskQueue = null, System.Guid? correlationId = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IBlobFileAccessClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> GetAsync(string? t = null, string? r = null, string? s = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> PostAsync(string? api_version = null, string? tenantKey = null, string? request = null, string? signature = null, string? authorizationToken = null, long? organizationUnitId = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PutAsync(string? t = null, string? r = null, string? s = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IBucketsClient
    {
        /// <summary>
        /// Create a new Bucket
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BucketDto>> PostAsync(BucketDto? bucketDto = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the list of buckets for the given folder
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBucketDto>> GetAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get bucket by id
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BucketDto>> GetByIdAsync(long key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a certain bucket
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Adapter method dedicated to support modifications to Tags properties
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BucketDto>> PutAsync(long key, BucketDto? bucketDto = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get bucket by key
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BucketDto>> GetByKeyAsync(System.Guid identifier, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a URI for downloading specified file from a bucket
        /// </summary>
        /// <param name="key">The bucket key.</param>
        /// <param name="path">The file path to the read.</param>
        /// <param name="expiryInMinutes">The expiry time for the download URL. Default value is 60 minutes</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetReadUriByKeyAsync(long key, string? path = null, int? expiryInMinutes = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a URI for uploading a file to a bucket
        /// </summary>
        /// <param name="key">The bucket key.</param>
        /// <param name="path">The file path to be uploaded.</param>
        /// <param name="expiryInMinutes">The expiry time for the download URL. Default value is 60 minutes</param>
        /// <param name="contentType">The content type of the file</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileAccessDto>> GetWriteUriByKeyAsync(long key, string? path = null, int? expiryInMinutes = null, string? contentType = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Retrieve a list of blobs
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBlobFileDto>> GetFilesByKeyAsync(long key, string? directory = null, bool? recursive = null, int? top = null, int? skip = null, string? fileNameGlob = null, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Retrieve a list of directories
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBlobFileDto>> GetDirectoriesByKeyAsync(long key, string? directory = null, int? top = null, int? skip = null, string? fileNameGlob = null, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Retrieves information about a blob
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BlobFileDto>> GetFileByKeyAsync(long key, string? path = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes the blob from a specified path
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteFileByKeyAsync(long key, string? path = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Manages sharing of bucket across folders
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ShareToFoldersAsync(BucketFoldersShareDto? bucketFolders = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the list of buckets for all the folders available to a user
        /// </summary>
        /// <param name="excludeFolderId">FolderId to exclude from search.</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBucketDto>> GetBucketsAcrossFoldersAsync(long? excludeFolderId = null, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get available folders for a bucket
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<AccessibleFoldersDto>> GetFoldersForBucketAsync(long id, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IBusinessRulesClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBusinessRuleDto>> GetAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Adapter method dedicated to support modifications to properties
        /// </summary>
        /// <param name="businessRule">BusinessRuleDto object is serialized using Newtonsoft.Json package and sent using MultipartFormDataContent -HttpContentType with the name of <![CDATA[Orchestrator.ODataMediaTypeFormatters.MultipartFormDataContentMultipleParts.BusinessRuleSerializedDtoRequestParamName]]> </param>
        /// <param name="file">File object is sent using MultipartFormDataContent with the name of <![CDATA[Orchestrator.ODataMediaTypeFormatters.MultipartFormDataContentMultipleParts.BusinessRuleByteContentRequestParamName]]> </param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BusinessRuleDto>> PostAsync(string? api_version = null, FileParameter? file = null, string? businessRule = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// List business rule versions for a given rule name
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBusinessRuleVersionDto>> GetVersionListAsync(string name, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get a business rule by ID
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BusinessRuleDto>> GetByIdAsync(long key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates a business rule
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PatchAsync(long key, BusinessRuleDto? businessRuleDto = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a business rule
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get business rule by key
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<BusinessRuleDto>> GetByKeyAsync(System.Guid identifier, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Return a download URI for a given business rule version
        /// </summary>
        /// <param name="versionKey">Optional. The business rule version key. Specifying an empty value will download the latest business rule version</param>
        /// <param name="expiryInMinutes">The duration in minutes for the download URI</param>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfBusinessRuleVersionDownloadResponse>> GetReadUriAsync(string name, System.Guid? versionKey = null, int? expiryInMinutes = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Manages sharing of business rule across folders
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ShareToFoldersAsync(BusinessRuleFolderShareRequest? folderShareRequest = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICalendarsClient
    {
        /// <summary>
        /// Get calendar by key
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExtendedCalendarDto>> GetByIdAsync(long key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates a calendar
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExtendedCalendarDto>> PutAsync(long key, ExtendedCalendarDto? calendarDto = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a calendar
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all Calendars with SI information and Search & Filter capabilities
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedCalendarDto>> GetAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds a new calendar
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ExtendedCalendarDto>> PostAsync(ExtendedCalendarDto? calendarDto = null, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Return true if a calendar exists matching the given filters
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfBoolean>> CalendarExistsAsync(CalendarExistsRequest? calendarExistsParameters = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IClientSecretsClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ClientSecretDto>>> GetAsync(string clientId, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ClientSecretDto>> GenerateAsync(string clientId, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long id, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICloudClientIpClient
    {
        /// <summary>
        /// Gets the Client IP detected to be used for CAL registration. This is needed in Firewall whitelisting for locked subscriptions.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfString>> CloudClientIpAsync(string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICloudMachinesClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudMachineDto>> CreateNewMachineAsync(CloudMachineDto? cloudMachineDto = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCloudMachineDto>> CreateNewMachinesAsync(CloudMachineDto? cloudMachineDto = null, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SetRdpAsync(System.Guid key, CloudMachineSetRdpRequest? parameters = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ResetAdminCredAsync(System.Guid key, CloudMachineResetAdminCredRequest? parameters = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> ConnectRobotAsync(System.Guid key, CloudMachineRobotConnectionRequest? parameters = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(System.Guid key, string? api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> StartAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> StopAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudMachineRobotUnitPropertiesDto>> RobotUnitAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfString>> PublicIpAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<SnapshotDto>> CaptureSnapshotAsync(System.Guid key, SnapshotEditOrAddRequest? parameters = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCloudMachineEventDto>> EventsAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICloudPoolsClient
    {
        /// <summary>
        /// Returns a pool from a specific tenant by pass the tenant service and query tenant database directly
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudPoolDto>> GetAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Make a request to File Service to get robot units for given pool
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudPoolRobotUnitPropertiesDto>> RobotUnitAsync(System.Guid key, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Service to update Cloud Pool details (by authenticating request and making a Tenant DB Context)
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> EditPoolAsync(System.Guid key, CloudPoolEditRequest? cloudPoolDto = null, string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICloudRobotFeaturesClient
    {
        /// <summary>
        /// Retrieve all the cloud robot features included in a subscription
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfCloudRobotFeatureDto>> GetAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICloudRobotInfoClient
    {
        /// <summary>
        /// Service to get all the cloud robot information for the logged in user (by authenticating request and making a Tenant DB Context)
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotInfo>> GetRobotInfoAsync(string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);
    }


    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ICloudRobotUnitClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRobotUnitPricingDto>> PricingAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get the data for Cloud Robot Pricing for a specific subscription.
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CloudRobotPricing>> CloudRobotPricingAsync(string? api_version = null, string? select = null, string? expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Retrieve all the data of robot unit usage of a subscription
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfRobotUnitUsageDto>> UsageAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Retrieve all the data of robot unit properties of a subscription
        /// </summary>
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfTenantRobotUnitProperties>> PropertiesAsync(string? api_version = null, string? select = null, string? expand = null, string? filter = null, string? orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);
    }

}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  472
#pragma warning restore  612
#pragma warning restore 1573
#pragma warning restore 1591
#pragma warning restore 8073
#pragma warning restore 3016
#pragma warning restore 8603
