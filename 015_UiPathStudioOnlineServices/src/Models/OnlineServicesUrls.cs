/*
 * Supplies relative endpoint paths and format templates for online services. Create returns one of
 * two shared instances: the modern one puts "/orchestrator_" before Orchestrator paths, and the
 * classic one puts nothing there. Data service, licensing, Integration Service, feature-flag
 * service and Autopilot paths are the same in both. Templates hold numbered placeholders for
 * string formatting, and in interpolated strings doubled braces come out as single braces.
 */
namespace UiPath.Studio.OnlineServices.Models;

public sealed record OnlineServicesUrls : IOnlineServicesUrls
{
    /// <summary>
    /// Added in front of Orchestrator paths only by the modern instance, through
    /// OrchestratorPrefix.
    /// </summary>
    public static readonly string OrchestratorPartialUrl = "/orchestrator_";

    /// <summary>
    /// Built once; the flag is the record's only state, so Create hands these out instead of
    /// allocating a new instance per call.
    /// </summary>
    private static readonly OnlineServicesUrls _classic = new(false);
    private static readonly OnlineServicesUrls _modern = new(true);

    private readonly bool _usesModernOrchestratorEndpoints;

    /// <summary>
    /// Private, so code outside the record obtains instances through Create.
    /// </summary>
    private OnlineServicesUrls(bool usesModernOrchestratorEndpoints) => _usesModernOrchestratorEndpoints = usesModernOrchestratorEndpoints;

    public static OnlineServicesUrls Create(bool usesModernOrchestratorEndpoints)
    {
        if (!usesModernOrchestratorEndpoints)
            return _classic;

        return _modern;
    }

    // Assets
    public string AssetsPageUrl => $"{OrchestratorPrefix}/assets?fid={{0}}";
    /// <summary>
    /// Example: the modern instance yields "/orchestrator_/odata/Assets", and the classic one
    /// yields "/odata/Assets".
    /// </summary>
    public string AssetsUrl => $"{OrchestratorPrefix}/odata/Assets";
    /// <summary>
    /// %24 is the percent-encoded '$', so this asks OData to $expand each asset's UserValues.
    /// </summary>
    public string AssetsWithUserValuesUrl => $"{OrchestratorPrefix}/odata/Assets?%24expand=UserValues";
    public string AssetByNameForRobotKeyUrl => $"{OrchestratorPrefix}/odata/Assets/UiPath.Server.Configuration.OData.GetRobotAssetByNameForRobotKey";

    // Entities
    public string EntitiesPageUrl => "/dataservice_/entities";
    public string EntitiesApiUrl => "/dataservice_/api";
    /// <summary>
    /// {0} is a placeholder for the caller to format in; lease and license paths never take the
    /// Orchestrator prefix.
    /// </summary>
    public string EntitlementsApiUrl => "/lease_/api/entitlements/{0}/entitled";
    public string UserLicenseInfoApiUrl => "/lease_/api/account/{0}/user-license/info";
    public string OrgLicenseInfoApiUrl => "/license_/api/account/{0}/account-license";
    public string EntitiesUrl => "/dataservice_/api/Entity/all";

    // Feature flags
    public string OrchestratorFeaturesUrl => $"{OrchestratorPrefix}/odata/Features/UiPath.Server.Configuration.OData.GetFeatureFlags()";
    /// <summary>
    /// Plain string, not interpolated, with three placeholders; {0} comes before the path, so the
    /// caller supplies the leading address as well as the two later values.
    /// </summary>
    public string ProteusFlagsUrl => "{0}/featureflags_/api/v2/clientprovider/{1}?context={2}";

    // Feeds
    public string FeedsUrl => $"{OrchestratorPrefix}/api/PackageFeeds/GetAccessibleFeeds";

    // Folders
    public string CurrentUserUrl => $"/odata/Users/UiPath.Server.Configuration.OData.GetCurrentUser";
    /// <summary>
    /// Interpolated without OrchestratorPrefix, as is CurrentUserUrl, so both instances return the
    /// same two user paths.
    /// </summary>
    public string CurrentUserPermissionsUrl => $"/odata/Users/UiPath.Server.Configuration.OData.GetCurrentPermissions";
    public string FoldersUrl => $"{OrchestratorPrefix}/api/FoldersNavigation/GetAllFoldersForCurrentUser";
    /// <summary>
    /// Doubled braces survive interpolation as {0} and {1}; {1} appears twice, so one search text
    /// fills both contains() checks, and only Unattended robots match.
    /// </summary>
    public string UsersForFolderUrlTemplate => $"{OrchestratorPrefix}/odata/Robots/UiPath.Server.Configuration.OData.GetRobotsFromFolder(folderId={{0}})?$filter=(contains(UserFullName,'{{1}}') or contains(Username,'{{1}}')) and Type eq 'Unattended'&$orderby=Username";
    public string MachinesForFolderUrlTemplate => $"{OrchestratorPrefix}/odata/Machines/UiPath.Server.Configuration.OData.GetAssignedMachines(folderId={{0}})?$robotId={{1}}&$filter=contains(Name,'{{2}}')&$orderby=Name";
    /// <summary>
    /// Five placeholders: folder, robot and machine ids, host-name search text, and {4}, which sits
    /// right after the contains() clause so any text formatted there extends the filter.
    /// </summary>
    public string ConnectedMachinesForFolderUrlTemplate => $"{OrchestratorPrefix}/odata/Sessions/UiPath.Server.Configuration.OData.GetMachineSessionRuntimesByFolderId(folderId={{0}})?$robotId={{1}}&$filter=IsUnresponsive eq false and Status eq 'Available' and MachineId eq {{2}} and contains(HostMachineName,'{{3}}'){{4}}&$orderby=HostMachineName";

    // Integration Service URL
    public string IntegrationServiceUrl => "/connections_";

    // Jobs
    public string JobsPageUrlTemplate => $"{OrchestratorPrefix}/jobs?fid={{0}}";
    /// <summary>
    /// Orders by CreationTime descending and keeps $top=1, so the newest Process-type job with the
    /// given reference is returned, with its Robot expanded.
    /// </summary>
    public string JobUrlTemplate => $"{OrchestratorPrefix}/odata/Jobs?$filter=ProcessType eq 'Process' and Reference eq '{{0}}'&$top=1&$expand=Robot&$orderby=CreationTime desc";

    // Packages
    public string ProcessesPageUrl => $"{OrchestratorPrefix}/processes?fid={{0}}";
    public string ProcessesUrl => $"{OrchestratorPrefix}/api/RobotsService/GetProcesses";
    public string ProcessesUrl_Legacy => $"{OrchestratorPrefix}/odata/Releases";

    // Queues
    public string QueuesPageUrl => $"{OrchestratorPrefix}/queues?fid={{0}}";
    public string QueuesUrl => $"{OrchestratorPrefix}/odata/QueueDefinitions";
    public string QueuesAddItemUrl => $"{OrchestratorPrefix}/odata/Queues/UiPathODataSvc.AddQueueItem";

    // Resources
    public string ResourcesGetTagsUrl => $"{OrchestratorPrefix}/api/ResourceSearch/GetTags";
    public string ResourcesGetTagValuesUrl => $"{OrchestratorPrefix}/api/ResourceSearch/GetTagValues";
    public string ResourcesValidateTagsUrl => $"{OrchestratorPrefix}/api/ResourceSearch/ValidateTags";

    // Web settings
    public string SettingsUrl => $"{OrchestratorPrefix}/odata/Settings/UiPath.Server.Configuration.OData.GetWebSettings()";

    // RobotDebug
    public string BeginUnattendedRobotSessionUrl => $"{OrchestratorPrefix}/api/RobotDebug/BeginSession";
    public string LiveStreamReconnectSessionUrl => $"{OrchestratorPrefix}/api/RemoteControl/Start";
    public string EndUnattendedRobotSessionUrlTemplate => $"{OrchestratorPrefix}/api/RobotDebug/EndSession?sessionId={{0}}";

    // Testing
    public string TestDataQueues => $"{OrchestratorPrefix}/odata/TestDataQueues";
    public string TestDataQueuesGetAllItemsUrl => $"{OrchestratorPrefix}/odata/TestDataQueueItems";
    public string TestDataQueueBulkAdd => $"{OrchestratorPrefix}/api/TestDataQueueActions/BulkAddItems";

    // Autopilot
    public string AutopilotPrefix => "/autopilotstudio_";
    public string GenerateExpressionUrl => $"{AutopilotPrefix}/v2/generate-expression";
    public string FixExpressionUrl => $"{AutopilotPrefix}/v2/fix-expression";
    public string GenerateWorkflowUrl => $"{AutopilotPrefix}/v2/generate-workflow";
    public string WorkflowAssistant => $"{AutopilotPrefix}/v2/assistants/workflow";
    public string GenerateSequenceUrl => $"{AutopilotPrefix}/v2/generate-sequence";
    public string CodeGenerationUrl => $"{AutopilotPrefix}/v2/generate-code";
    /// <summary>
    /// Uses its own fixed path rather than AutopilotPrefix.
    /// </summary>
    public string DocumentationSearchUrl => "/docs_/gpt/search";
    public string TestDataGenerationUrl => $"{AutopilotPrefix}/v2/generate-testdata";
    public string ConfigureActivityUrl => $"{AutopilotPrefix}/v2/configure-activity";
    public string ActivitySummarizationUrl => $"{AutopilotPrefix}/v2/summarize-workflow";
    public string FixWorkflowUrl => $"{AutopilotPrefix}/v2/fix-workflow";

    /// <summary>
    /// Read on each property access; the empty string in the classic instance leaves paths starting
    /// at the service root, e.g. "/odata/Settings/...".
    /// </summary>
    private string OrchestratorPrefix => _usesModernOrchestratorEndpoints ? OrchestratorPartialUrl : string.Empty;

    public string CodeFixUrl => $"{AutopilotPrefix}/v2/fix-code";
    public string EnabledFeaturesUrl => $"{AutopilotPrefix}/enabled-features";

    // Autopilot Everywhere
    public string StructuredCompletionUrl => $"{AutopilotPrefix}/autopilot-everywhere/v1/completions/structured";
}
