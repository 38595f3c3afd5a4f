namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskMetadataClient
    {
        /// <summary>
        /// Update or insert new custom metadata values to task related entities (directly linked to the task) 
        /// </summary>
        /// <returns>The custom metadata values were added</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> SaveTaskMetadataAsync(TaskMetadataUpsertRequest taskMetadataUpsertRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
