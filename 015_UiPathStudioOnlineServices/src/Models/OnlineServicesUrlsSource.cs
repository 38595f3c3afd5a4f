/*
 * Maps each online service to a relative URL path or format template, in one of two Orchestrator
 * route styles. The constructor is private, so the two static fields are the only instances, and
 * Create hands back one of them. Orchestrator routes are built by prepending OrchestratorPrefix,
 * which is empty in classic mode. Data service, lease, connections, robotics ops, Studio Web,
 * solutions, docs and Autopilot routes read the same in both modes. Templates carry {0}-style
 * placeholders that callers fill in, for example with string.Format.
 */
using System;

namespace UiPath.Studio.OnlineServices.Models;

internal sealed record OnlineServicesUrlsSource : IOnlineServicesUrls
{
    /// <summary>
    /// Set only by the private constructor; it is the one value that tells the two instances apart.
    /// </summary>
    private readonly bool _usesModernOrchestratorEndpoints;

    private static readonly OnlineServicesUrlsSource _classic = new(usesModernOrchestratorEndpoints: false);
    private static readonly OnlineServicesUrlsSource _modern = new(usesModernOrchestratorEndpoints: true);

    private OnlineServicesUrlsSource(bool usesModernOrchestratorEndpoints)
    {
        _usesModernOrchestratorEndpoints = usesModernOrchestratorEndpoints;
    }

    /// <summary>
    /// Returns a cached instance instead of allocating, so repeated calls with the same flag yield
    /// the same object.
    /// </summary>
    public static OnlineServicesUrlsSource Create(bool usesModernOrchestratorEndpoints) =>
        usesModernOrchestratorEndpoints ? _modern : _classic;
    
    public string AssetsPageUrl => OrchestratorPrefix + "/assets?fid={0}";
    public string AssetsUrl =>  OrchestratorPrefix + "/odata/Assets";
    /// <summary>
    /// %24 is the percent-encoded dollar sign, so this asks OData to $expand UserValues.
    /// </summary>
    public string AssetsWithUserValuesUrl => OrchestratorPrefix + "/odata/Assets?%24expand=UserValues";
    public string AssetByNameForRobotKeyUrl => OrchestratorPrefix + "/odata/Assets/UiPath.Server.Configuration.OData.GetRobotAssetByNameForRobotKey";
    public string EntitiesPageUrl => "/dataservice_/entities";
    public string EntitiesApiUrl => "/dataservice_/api";
    public string EntitlementsApiUrl => "/lease_/api/entitlements/{0}/entitled/{1}";
    public string EntitiesUrl =>  "/dataservice_/api/Entity/all";
    public string FeaturesUrl => OrchestratorPrefix + "/odata/Features/UiPath.Server.Configuration.OData.GetFeatureFlags()";
    public string FeedsUrl => OrchestratorPrefix + "/api/PackageFeeds/GetAccessibleFeeds";
    /// <summary>
    /// This route and the permissions route do not get OrchestratorPrefix, so they are the same in
    /// both modes.
    /// </summary>
    public string CurrentUserUrl => "/odata/Users/UiPath.Server.Configuration.OData.GetCurrentUser";
    public string CurrentUserPermissionsUrl => "/odata/Users/UiPath.Server.Configuration.OData.GetCurrentPermissions";
    public string FoldersUrl => OrchestratorPrefix + "/api/FoldersNavigation/GetAllFoldersForCurrentUser";
    /// <summary>
    /// {1} appears twice, so one search text matches either UserFullName or Username; e.g. folder 5
    /// and text "ann" give
    /// "...GetRobotsFromFolder(folderId=5)?$filter=(contains(UserFullName,'ann') or
    /// contains(Username,'ann')) and Type eq 'Unattended'&amp;$orderby=Username".
    /// </summary>
    public string UsersForFolderUrlTemplate => OrchestratorPrefix + "/odata/Robots/UiPath.Server.Configuration.OData.GetRobotsFromFolder(folderId={0})?$filter=(contains(UserFullName,'{1}') or contains(Username,'{1}')) and Type eq 'Unattended'&$orderby=Username";
    public string MachinesForFolderUrlTemplate => OrchestratorPrefix + "/odata/Machines/UiPath.Server.Configuration.OData.GetAssignedMachines(folderId={0})?$robotId={1}&$filter=contains(Name,'{2}')&$orderby=Name";
    /// <summary>
    /// {4} sits right after contains(HostMachineName,'{3}') inside $filter, so the caller's text
    /// there is appended to the filter expression, or adds nothing if empty.
    /// </summary>
    public string ConnectedMachinesForFolderUrlTemplate => OrchestratorPrefix + "/odata/Sessions/UiPath.Server.Configuration.OData.GetMachineSessionRuntimesByFolderId(folderId={0})?$robotId={1}&$filter=IsUnresponsive eq false and Status eq 'Available' and MachineId eq {2} and contains(HostMachineName,'{3}'){4}&$orderby=HostMachineName";
    public string IntegrationServiceUrl =>  "/connections_";
    public string JobsPageUrlTemplate => OrchestratorPrefix + "/jobs?fid={0}";
    /// <summary>
    /// Returns only the newest job with the given reference ($top=1 with CreationTime desc), with
    /// its Robot expanded.
    /// </summary>
    public string JobUrlTemplate => OrchestratorPrefix + "/odata/Jobs?$filter=ProcessType eq 'Process' and Reference eq '{0}'&$top=1&$expand=Robot&$orderby=CreationTime desc";
    public string ProcessesPageUrl => OrchestratorPrefix + "/processes?fid={0}";
    public string ProcessesUrl => OrchestratorPrefix + "/api/RobotsService/GetProcesses";
    public string ProcessesUrl_Legacy => OrchestratorPrefix + "/odata/Releases";
    public string QueuesPageUrl => OrchestratorPrefix + "/queues?fid={0}";
    public string QueuesUrl =>  OrchestratorPrefix + "/odata/QueueDefinitions";
    public string QueuesAddItemUrl => OrchestratorPrefix + "/odata/Queues/UiPathODataSvc.AddQueueItem";
    public string ResourcesGetTagsUrl => OrchestratorPrefix + "/api/ResourceSearch/GetTags";
    public string ResourcesGetTagValuesUrl => OrchestratorPrefix + "/api/ResourceSearch/GetTagValues";
    public string ResourcesValidateTagsUrl => OrchestratorPrefix + "/api/ResourceSearch/ValidateTags";
    public string RoboticsOpsUrl => "/roboticsops_";
    public string StudioWebUrl => "/studio_";
    public string SolutionsUrl => "/solutionsbuilder_";
    public string SettingsUrl => OrchestratorPrefix + "/odata/Settings/UiPath.Server.Configuration.OData.GetWebSettings()";
    public string BeginUnattendedRobotSessionUrl => OrchestratorPrefix + "/api/RobotDebug/BeginSession";
    public string LiveStreamReconnectSessionUrl => OrchestratorPrefix + "/api/RemoteControl/Start";
    public string EndUnattendedRobotSessionUrlTemplate => OrchestratorPrefix + "/api/RobotDebug/EndSession?sessionId={0}";

    public string TestDataQueues => OrchestratorPrefix + "/odata/TestDataQueues";
    public string TestDataQueuesGetAllItemsUrl => OrchestratorPrefix + "/odata/TestDataQueueItems";
    public string TestDataQueueBulkAdd => OrchestratorPrefix + "/api/TestDataQueueActions/BulkAddItems";

    /// <summary>
    /// Root for the Autopilot routes below; DocumentationSearchUrl is the only route in this group
    /// that does not start with it.
    /// </summary>
    public string AutopilotPrefix => "/autopilotstudio_";
    public string GenerateExpressionUrl => AutopilotPrefix + "/v2/generate-expression";
    public string FixExpressionUrl => AutopilotPrefix + "/v2/fix-expression";
    public string GenerateWorkflowUrl => AutopilotPrefix + "/v2/generate-workflow";
    public string GenerateSequenceUrl => AutopilotPrefix + "/v2/generate-sequence";
    public string CodeGenerationUrl =>  AutopilotPrefix + "/v2/generate-code";
    public string DocumentationSearchUrl =>  "/docs_/gpt/search";
    public string TestDataGenerationUrl =>  AutopilotPrefix + "/v2/generate-testdata";
    public string ConfigureActivityUrl => AutopilotPrefix + "/v2/configure-activity";
    public string ActivitySummarizationUrl => AutopilotPrefix + "/v2/summarize-workflow";
    public string FixWorkflowUrl => AutopilotPrefix + "/v2/fix-workflow";
    public string CodeFixUrl => AutopilotPrefix + "/v2/fix-code";
    public string EnabledFeaturesUrl => AutopilotPrefix + "/enabled-features";

    /// <summary>
    /// In classic mode every prefixed route is its bare path; e.g. FeedsUrl is
    /// "/api/PackageFeeds/GetAccessibleFeeds" classic, and
    /// OnlineServicesUrls.OrchestratorPartialUrl followed by that path in modern mode.
    /// </summary>
    private string OrchestratorPrefix => _usesModernOrchestratorEndpoints
        ? OnlineServicesUrls.OrchestratorPartialUrl
        : string.Empty;
}
