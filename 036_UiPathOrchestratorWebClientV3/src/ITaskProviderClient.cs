namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskProviderClient
    {
        /// <summary>
        /// Gets a list of tasks along with their source URNs.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<ExternalTaskDto>>>> GetTasksAsync(string modifiedAfter = null, string lastId = null, System.Nullable<int> top = null, string languages = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets an individual task by ID.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ExternalTaskDto>> GetTaskAsync(string taskUrn, string languages = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a list of task definitions, which dictate the fields available on the task.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<ExternalTaskDefinitionDto>>>> GetTaskDefinitionsAsync(System.Nullable<int> top = null, System.Nullable<int> skip = null, string languages = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets an individual task definition by ID.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ExternalTaskDefinitionDto>> GetTaskDefinitionAsync(string taskDefinitionUrn, string languages = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a mapping of the connector's capabilities.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<Capability>>>> GetCapabilitiesAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets or configures the connector's capabilities.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyList<Capability>>>> UpdateConfigurationAsync(System.Nullable<bool> enabled = null, string languages = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
