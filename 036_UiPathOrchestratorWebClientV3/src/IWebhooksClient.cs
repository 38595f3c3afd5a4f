
namespace UiPath.Orchestrator.Web.ClientV3 {
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended." when an extension property is named ToJson.
    #pragma warning disable 114 // Disable "CS0114 'RootObject.ToJson()' hides inherited member 'Dto.ToJson()'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword." when an extension property is named ToJson.
    #pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 162 // Disable "CS0162 Unreachable code" for some generated code that may end in an infinite loop.
    #pragma warning disable 168 // Disable "CS0168 The variable 'VariableName' is declared but never used"
    #pragma warning disable 169 // Disable "CS0168 The private field 'FieldName' is declared but never used"
    #pragma warning disable 219 // Disable "CS0219 The variable 'VariableName' is assigned but its value is never used"
    #pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...)"
    #pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member"
    #pragma warning disable 8073
    #pragma warning disable 3016
    #pragma warning disable 8603
    #pragma warning disable 8604
    #pragma warning disable 8625

    /// <summary>
    /// Orchestrator webhooks
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IWebhooksClient
    {
        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Webhooks` `Webhooks.Read`
        /// <br>
        /// Retrieves all webhooks created for the tenant
        /// </summary>
        /// <param name="filter">OData filter query parameter.</param>
        /// <param name="orderby">OData order by query parameter.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfWebhookDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Webhooks` `Webhooks.Create`
        /// <br>
        /// Creates a webhook
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WebhookDto>> PostAsync(WebhookDto webhook = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WebhookDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WebhookDto>> PutAsync(long key, WebhookDto webhook = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WebhookDto>> PatchAsync(long key, WebhookDto delta = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WebhookDto>> GetByKeyAsync(System.Guid identifier, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PingEventDto>> PingAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `Webhooks` `Webhooks.Read`
        /// <br>
        /// Retrieves the list of available event types which can be used with the custom event payload
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfWebhookEventTypeDto>> GetEventTypesAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CustomEventDto>> TriggerCustomAsync(AnyObjectDto eventData = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

    }

    #pragma warning restore  1591
    #pragma warning restore  1573
    #pragma warning restore   472
    #pragma warning restore   114
    #pragma warning restore   108
    #pragma warning restore   162
    #pragma warning restore   219
    #pragma warning restore   168
    #pragma warning restore   169
    #pragma warning restore  8073
    #pragma warning restore  3016
    #pragma warning restore  8603
    #pragma warning restore  8604
    #pragma warning restore  8625
}
