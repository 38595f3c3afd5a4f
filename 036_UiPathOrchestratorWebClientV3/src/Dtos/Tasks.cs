// Data types of the orchestration server's REST API (tasks) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AppTasksCreateRequest { }
    public partial class AppTasksDataDto { }
    public partial class BackgroundTaskCount { }
    public partial class BulkOperationErrorResponse { }
    public partial class BulkTasksCompletionRequest { }
    public partial class BulkTasksDataUpdateRequest { }
    public partial class Capability { }
    public partial class EditTaskMetadataRequest { }
    public partial class ExternalTaskDefinitionDto { }
    public partial class ExternalTaskDto { }
    public partial class FormTaskCreateRequest { }
    public partial class ODataValueOfIEnumerableOfTaskActivityDto { }
    public partial class ODataValueOfIEnumerableOfTaskCatalogDto { }
    public partial class ODataValueOfIEnumerableOfTaskDefinitionDto { }
    public partial class ODataValueOfIEnumerableOfTaskDto { }
    public partial class ODataValueOfIEnumerableOfTaskNoteDto { }
    public partial class ODataValueOfIEnumerableOfTaskOperationErrorResponse { }
    public partial class ODataValueOfIEnumerableOfTaskRetentionSettingDto { }
    public partial class ODataValueOfIEnumerableOfUserLoginInfoDto { }
    public partial class TaskActivityCreateRequest { }
    public partial class TaskActivityDto { }
    public partial class TaskCatalogDto { }
    public partial class TaskCatalogExtendedDetailsDto { }
    public partial class TaskCatalogFoldersShareDto { }
    public partial class TaskCatalogRequest { }
    public partial class TaskCompletionRequest { }
    public partial class TaskDataDto { }
    public partial class TaskDataSaveRequest { }
    public partial class TaskDefinitionDto { }
    public partial class TaskDefinitionRequest { }
    public partial class TaskDefintionVersionDto { }
    public partial class TaskDto { }
    public partial class TaskFormDto { }
    public partial class TaskFormLayoutCreateRequest { }
    public partial class TaskFormLayoutsDto { }
    public partial class TaskMetadataUpsertRequest { }
    public partial class TaskNoteCreateRequest { }
    public partial class TaskNoteDto { }
    public partial class TaskRetentionSettingDto { }
    public partial class TaskSaveAndReassignmentRequest { }
    public partial class TaskSlaRequest { }
    public partial class TasksAssignRequest { }
    public partial class TasksDeleteRequest { }
    public partial class TasksSummaryForUserDto { }
    public partial class TasksSummaryPaginationResult { }
    public partial class TasksSummaryRequest { }
    public partial class TasksSummaryRequestForAdmin { }
    public partial class TasksSummaryRequestForUser { }

    /// <summary>
    /// TaskEvent declares no named members, so a property of this type holds 0 unless an integer is
    /// cast into it. Without a StringEnumConverter on the member or in the settings, Newtonsoft
    /// writes it as a number. ConvertToString also falls through to its numeric branch for it,
    /// because Enum.GetName returns null. For example, (TaskEvent)3 becomes "3".
    /// </summary>
    public enum TaskEvent { }
}
