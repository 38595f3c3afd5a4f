namespace UiPath.Studio.OnlineServices.Models;

public interface IOnlineServicesUrls
{
    // Assets
    string AssetsPageUrl { get; }
    string AssetsUrl { get; }
    string AssetsWithUserValuesUrl { get; }
    string AssetByNameForRobotKeyUrl { get; }

    // Entities
    string EntitiesPageUrl { get; }
    string EntitiesApiUrl { get; }
    public string EntitiesUrl { get; }

    // Components
    string OrchestratorFeaturesUrl { get; }
    string ProteusFlagsUrl { get; }

    // Feeds
    string FeedsUrl { get; }

    // Licensing
    string EntitlementsApiUrl { get; }
    string UserLicenseInfoApiUrl { get; }
    string OrgLicenseInfoApiUrl { get; }

    // Folder pickers
    string CurrentUserUrl { get; }
    string CurrentUserPermissionsUrl { get; }
    string FoldersUrl { get; }
    string UsersForFolderUrlTemplate { get; }
    string MachinesForFolderUrlTemplate { get; }
    string ConnectedMachinesForFolderUrlTemplate { get; }

    // IS
    string IntegrationServiceUrl { get; }

    // Jobs
    string JobsPageUrlTemplate { get; }
    string JobUrlTemplate { get; }

    // Processes
    string ProcessesPageUrl { get; }
    string ProcessesUrl { get; }
    string ProcessesUrl_Legacy { get; }

    // Queues
    string QueuesPageUrl { get; }
    string QueuesUrl { get; }
    string QueuesAddItemUrl { get; }

    // Resources
    string ResourcesGetTagsUrl { get; }
    string ResourcesGetTagValuesUrl { get; }
    string ResourcesValidateTagsUrl { get; }

    // Settings
    string SettingsUrl { get; }

    // Start Robot Job
    string BeginUnattendedRobotSessionUrl { get; }
    string EndUnattendedRobotSessionUrlTemplate { get; }

    string TestDataQueues { get; }

    string TestDataQueuesGetAllItemsUrl { get; }

    string TestDataQueueBulkAdd { get; }
    //
    // Live Stream
    //

    string LiveStreamReconnectSessionUrl { get; }

    //
    // Fix unsupported expression with UiPath Ai
    //
    string GenerateExpressionUrl { get; }
    string FixExpressionUrl { get; }

    //
    // Workflow generation
    //
    string GenerateWorkflowUrl { get; }
    string WorkflowAssistant { get; }

    //
    // Sequence generation
    //
    string GenerateSequenceUrl { get; }

    //
    // Code generation
    //
    string CodeGenerationUrl { get; }

    //
    // Searching documentation
    //
    string DocumentationSearchUrl { get; }

    //
    // Test Data Generation
    //
    string TestDataGenerationUrl { get; }

    //
    // Generate configuration for an activity
    //
    string ConfigureActivityUrl { get; }

    //
    // Activity general semantics summarization
    //
    string ActivitySummarizationUrl { get; }

    //
    // Fix workflow with UiPath Ai
    //
    string FixWorkflowUrl { get; }

    //
    // Fix CSharp code with UiPath Ai
    //
    string CodeFixUrl { get; }

    // Enabled features
    string EnabledFeaturesUrl { get; }

    // Structured completion
    string StructuredCompletionUrl { get; }
}
