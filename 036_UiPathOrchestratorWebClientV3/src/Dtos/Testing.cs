// Data types of the orchestration server's REST API (testing) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class BackgroundTaskRuntimeInfoDto { }
    public partial class BuildTestSetRequestMessage { }
    public partial class ClassicTestEntitiesCountersDto { }
    public partial class CreateUserRequest { }
    public partial class ExecuteTestCasesOptionsDto { }
    public partial class ODataValueOfIEnumerableOfAppVersionDto { }
    public partial class ODataValueOfIEnumerableOfInputArgumentSelectionDto { }
    public partial class ODataValueOfIEnumerableOfPackageSelectionDto { }
    public partial class ODataValueOfIEnumerableOfPackageVersionSuggestDto { }
    public partial class ODataValueOfIEnumerableOfTestCaseDefinitionDto { }
    public partial class ODataValueOfIEnumerableOfTestCaseExecutionDto { }
    public partial class ODataValueOfIEnumerableOfTestCaseSelectionDto { }
    public partial class ODataValueOfIEnumerableOfTestSetDto { }
    public partial class ODataValueOfIEnumerableOfTestSetExecutionDto { }
    public partial class ODataValueOfIEnumerableOfTestSetScheduleDto { }
    public partial class ODataValueOfIEnumerableOfTextSuggest { }
    public partial class ODataValueOfIEnumerableOfWorkflowCoverageDto { }
    public partial class ReexecuteTestCasesOptionsDto { }
    public partial class TenantProvisionPayload { }
    public partial class TenantProvisionResult { }
    public partial class TenantTableDeletionInfo { }
    public partial class TestCaseDefinitionsBulkDeleteRequest { }
    public partial class TestCaseExecutionAttachmentDto { }
    public partial class TestCaseExecutionAttachmentFilterDto { }
    public partial class TestCaseExecutionDto { }
    public partial class TestGetInputArgumentsSelectionRequest { }
    public partial class TestGetPackagesSelectionRequest { }
    public partial class TestGetTestCasesSelectionRequest { }
    public partial class TestGetWorkflowCoveragesRequest { }
    public partial class TestPackageInfoDto { }
    public partial class TestReleaseVersionDto { }
    public partial class TestSetDto { }
    public partial class TestSetExecutionAttachmentDto { }
    public partial class TestSetExecutionAttachmentFilterDto { }
    public partial class TestSetExecutionDto { }
    public partial class TestSetExecutionOptionsDto { }
    public partial class TestSetScheduleDto { }
    public partial class TestSetSchedulesEnabledRequest { }
    public partial class TestSetUpsertDto { }
    public partial class UpdatePolicyIdentity { }
    public partial class UpdatePolicyOverview { }

    /// <summary>
    /// ExecutionTriggerType has no named members, so default(ExecutionTriggerType) is 0 and other
    /// values come only from casting integers. Serialized through Newtonsoft without a
    /// StringEnumConverter, it is written as a number. ConvertToString finds no name for it and
    /// falls back to Convert.ToString, so (ExecutionTriggerType)5 becomes "5".
    /// </summary>
    public enum ExecutionTriggerType { }
}
