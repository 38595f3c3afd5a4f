// Data types of the orchestration server's REST API (queues) that the client interfaces of this
// part name; each holds the members that the part's files use.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public partial class AddQueueItemRequest { }
    public partial class BulkAddQueueItemsRequest { }
    public partial class BulkOperationResponseDtoOfFailedQueueItemDto { }
    public partial class GetItemHasVideoRecordedResponseDto { }
    public partial class HealthStateDataOfQueueHealthStateData { }
    public partial class HealthStateDataOfQueueSlaStatusOverviewRow { }
    public partial class ODataValueOfIEnumerableOfQueueDefinitionDto { }
    public partial class ODataValueOfIEnumerableOfQueueItemCommentDto { }
    public partial class ODataValueOfIEnumerableOfQueueItemDto { }
    public partial class ODataValueOfIEnumerableOfQueueItemEventDto { }
    public partial class ODataValueOfIEnumerableOfQueueListModel { }
    public partial class ODataValueOfIEnumerableOfQueueProcessingRecordDto { }
    public partial class ODataValueOfIEnumerableOfQueueProcessingStatusDto { }
    public partial class ODataValueOfIEnumerableOfQueueRetentionSettingDto { }
    public partial class ODataValueOfIEnumerableOfSimpleUserDto { }
    public partial class ODataValueOfIEnumerableOfTestDataQueueDto { }
    public partial class ODataValueOfIEnumerableOfTestDataQueueItemODataDto { }
    public partial class PagedDataOfQueueDetailsRow { }
    public partial class PagedDataOfQueueSlaPredictionRow { }
    public partial class ProcessedItemsCounts { }
    public partial class ProcessedItemsEvolutionInfo { }
    public partial class QueueDynamics { }
    public partial class QueueFoldersShareDto { }
    public partial class QueueGetModel { }
    public partial class QueueItemAnalytics { }
    public partial class QueueItemCommentDto { }
    public partial class QueueItemDeleteBulkRequest { }
    public partial class QueueItemDto { }
    public partial class QueueItemEventDto { }
    public partial class QueueItemOutput { }
    public partial class QueueItemSpecificContent { }
    public partial class QueueItemsProgress { }
    public partial class QueueRetentionSettingDto { }
    public partial class QueueRetryRate { }
    public partial class QueueSetItemReviewStatusRequest { }
    public partial class QueueSetItemReviewerRequest { }
    public partial class QueueSetTransactionProgressRequest { }
    public partial class QueueSetTransactionResultRequest { }
    public partial class QueueTiming { }
    public partial class QueueUnsetItemReviewerRequest { }
    public partial class QueuesMonitoringFilters { }
    public partial class QueuesStartTransactionRequest { }
    public partial class RemainingItemsCounts { }
    public partial class TestDataQueueAddItemDto { }
    public partial class TestDataQueueBulkAddItemsDto { }
    public partial class TestDataQueueDto { }
    public partial class TestDataQueueGetNextItemDto { }
    public partial class TestDataQueueItemDto { }
    public partial class TestDataQueueItemODataDto { }
    public partial class TestDataQueueSetAllItemsConsumedDto { }
    public partial class TestDataQueueSetItemsConsumedDto { }
    public partial class UnprocessedItemsCounts { }

    /// <summary>
    /// No members: values exist only as numeric casts, and Enum.GetValues returns an empty array.
    /// </summary>
    public enum BackgroundTaskQueueName { }
    /// <summary>
    /// Normal is the sole member and equals 0, so default(Priority) is Normal and a Priority field
    /// that was never assigned already reads as Normal. Only a Priority? left null can mark "not
    /// given". (Priority)1 has no name and prints "1".
    /// </summary>
    public enum Priority { Normal }
    /// <summary>
    /// Enum.Parse accepts numeric text such as "2" for this type but no name.
    /// </summary>
    public enum QueueSlaPredictionSortableColumn { }
    /// <summary>
    /// The default value 0 formats as "0".
    /// </summary>
    public enum QueuesTableSortableColumn { }
    /// <summary>
    /// No members, so Enum.IsDefined is false for every value, including the default 0.
    /// </summary>
    public enum ReportingUnit { }
}
