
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

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IUpdateServerClient
    {
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> RetryFailedUpdateAsync(System.Guid? installationId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UpdatePolicyAvailableVersionsDto>> GetAvailableVersionsAsync(bool? onlyLatestPatchVersions = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedResultDtoOfUpdateLogDto>> GetUserSessionUpdateLogsAsync(System.Guid? installationId = null, int? top = null, int? skip = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedResultDtoOfUpdateLogDto>> GetMachineSessionUpdateLogsAsync(System.Guid? installationId = null, int? top = null, int? skip = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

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
