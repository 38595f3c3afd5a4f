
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
    ///  Orchestrator test sets resource
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface ITestSetsClient
    {
        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (GET /odata/TestSets)` `REST.API (GET /odata/TestSets/UiPath.Server.Configuration.OData.GetAll)`
        /// <br>
        /// Get all test sets
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfTestSetDto>> GetAsync(System.Collections.Generic.IEnumerable<string> mandatoryPermissions = null, System.Collections.Generic.IEnumerable<string> atLeastOnePermissions = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Create`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (POST /odata/TestSets)` `REST.API (POST /odata/TestSets/UiPath.Server.Configuration.OData.CreateUpsert)` `Tests.Create`
        /// <br>
        /// Create test set
        /// </summary>
        /// <param name="testSet">The new TestSet.</param>
        /// <returns>Created</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TestSetDto>> PostAsync(TestSetDto testSet = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (GET /odata/TestSets)` `REST.API (GET /odata/TestSets/UiPath.Server.Configuration.OData.GetById)` `REST.API (GET /odata/TestSets/{key})`
        /// <br>
        /// Returns the test set with the matching id
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TestSetDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Update`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (PUT /odata/TestSets/{key})` `Tests.Update`
        /// <br>
        /// Update test set
        /// </summary>
        /// <param name="testSet">The new TestSet.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TestSetDto>> PutAsync(long key, TestSetDto testSet = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Delete`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (DELETE /odata/TestSets/{key})` `Tests.Delete`
        /// <br>
        /// Delete test set
        /// </summary>
        /// <returns>No Content</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (GET /odata/TestSets)` `REST.API (GET /odata/TestSets/UiPath.Server.Configuration.OData.GetForEdit)` `REST.API (GET /odata/TestSets/{key})` `Tests.View`
        /// <br>
        /// Returns the test set with the given id, including some more data that is required for the upsert operation
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TestSetUpsertDto>> GetForEditAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (POST /odata/TestSets/UiPath.Server.Configuration.OData.GetTestCasesSelection)` `Tests.View`
        /// <br>
        /// Returns a list of test cases selection, optionally on a given folder
        /// </summary>
        /// <param name="parameters">Request parameters</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfTestCaseSelectionDto>> GetTestCasesSelectionAsync(TestGetTestCasesSelectionRequest parameters = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (POST /odata/TestSets/UiPath.Server.Configuration.OData.GetPackagesSelection)`
        /// <br>
        /// Returns a list of packages selection
        /// </summary>
        /// <param name="parameters">Request parameters</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfPackageSelectionDto>> GetPackagesSelectionAsync(TestGetPackagesSelectionRequest parameters = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (GET /odata/TestSets/UiPath.Server.Configuration.OData.GetPackageAppVersions)`
        /// <br>
        /// Returns a list of package version suggestions
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfPackageVersionSuggestDto>> GetPackageAppVersionsAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = null, int? skip = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// [Required scope](/automation-cloud/docs/managing-user-permissions#api-permissions): `TestSets` `TestSets.Read`
        /// <br>
        /// [Required permissions](/automation-cloud/docs/use-access-policies#orchestrator-permissions): `REST.API (POST /odata/TestSets/UiPath.Server.Configuration.OData.GetInputArgumentsSelection)`
        /// <br>
        /// Returns a list of input arguments, filtered by in/out
        /// </summary>
        /// <param name="parameters">Request parameters</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfInputArgumentSelectionDto>> GetInputArgumentsSelectionAsync(TestGetInputArgumentsSelectionRequest parameters = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = null, System.Threading.CancellationToken cancellationToken = default);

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
