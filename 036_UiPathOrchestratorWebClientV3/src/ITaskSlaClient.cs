namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskSlaClient
    {
        /// <summary>
        /// Sets SLA policies on existing task entities with the specified ids. 
        /// </summary>
        /// <returns>The SLA policy has been set on the tasks.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> ConfigureAsync(TaskSlaRequest request, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
