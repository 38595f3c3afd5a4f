namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using System.ComponentModel.DataAnnotations;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;

    /// <summary>
    /// Aggregates one typed client per API area behind a single object, so a test can reach every
    /// area through one instance. Each area property is typed as a concrete client class rather
    /// than its interface, so callers see every public member of that class. Most members are
    /// get-only. CurrentTenant, DefaultOrganizationUnit, CurrentUser, DefaultCredentialStoreId and
    /// AdminRoleId also have setters and act as shared context that callers may replace between
    /// calls. HttpClient and Config expose the transport and configuration behind the area clients.
    /// Some property names differ from their type names: TenantMigrations returns MigrationClient,
    /// and HttpTriggersInvocation returns HttpTriggerInvocationClient. Keep these pairings if
    /// members are renamed.
    /// </summary>
    public interface IOrchestratorTestClient
    {
        /// <summary>
        /// Gets the Account client.
        /// </summary>
        AccountClient Account { get; }

        /// <summary>
        /// Alerts operations.
        /// </summary>
        AlertsClient Alerts { get; }

        /// <summary>
        /// AlertSubscriptions operations.
        /// </summary>
        AlertSubscriptionsClient AlertSubscriptions { get; }

        /// <summary>
        /// Gets the ApiTriggers client.
        /// </summary>
        ApiTriggersClient ApiTriggers { get; }

        /// <summary>
        /// Gets the Assets client.
        /// </summary>
        AssetsClient Assets { get; }

        /// <summary>
        /// Gets the AuditLogs client.
        /// </summary>
        AuditLogsClient AuditLogs { get; }

        /// <summary>
        /// Gets the Authorization client.
        /// </summary>
        AuthorizationClient Authorization { get; }

        /// <summary>
        /// Gets the AuthorizationSnapshot client.
        /// </summary>
        AuthorizationSnapshotClient AuthorizationSnapshot { get; }

        /// <summary>
        /// Gets the AutomationSolutions client.
        /// </summary>
        AutomationSolutionsClient AutomationSolutions { get; }

        /// <summary>
        /// Gets the TaskSolutions client.
        /// </summary>
        TaskSolutionsClient TaskSolutions { get; }

        /// <summary>
        /// Gets the BackgroundTask client.
        /// </summary>
        BackgroundTaskClient BackgroundTask { get; }

        /// <summary>
        /// Gets the BlobFileAccess client.
        /// </summary>
        BlobFileAccessClient BlobFileAccess { get; }

        /// <summary>
        /// Gets the Buckets client.
        /// </summary>
        BucketsClient Buckets { get; }

        /// <summary>
        /// Gets the Calendars client.
        /// </summary>
        CalendarsClient Calendars { get; }

        /// <summary>
        /// Gets the ClientSecrets client.
        /// </summary>
        ClientSecretsClient ClientSecrets { get; }

        /// <summary>
        /// Gets the CloudClientIp client.
        /// </summary>
        CloudClientIpClient CloudClientIp { get; }

        /// <summary>
        /// Gets the CloudMachines client.
        /// </summary>
        CloudMachinesClient CloudMachines { get; }

        /// <summary>
        /// Gets the CloudPools client.
        /// </summary>
        CloudPoolsClient CloudPools { get; }

        /// <summary>
        /// Gets the CloudRobotUnit client.
        /// </summary>
        CloudRobotUnitClient CloudRobotUnit { get; }

        /// <summary>
        /// Gets the CloudServiceSubscriptions client.
        /// </summary>
        CloudServiceSubscriptionsClient CloudServiceSubscriptions { get; }

        /// <summary>
        /// Gets the CloudSnapshots client.
        /// </summary>
        CloudSnapshotsClient CloudSnapshots { get; }

        /// <summary>
        /// Gets the CloudSystemImages client.
        /// </summary>
        CloudSystemImagesClient CloudSystemImages { get; }

        /// <summary>
        /// Gets the CloudRobotInfo client.
        /// </summary>
        CloudRobotInfoClient CloudRobotInfo { get; }

        /// <summary>
        /// Gets the CloudTemplates client.
        /// </summary>
        CloudTemplatesClient CloudTemplates { get; }

        /// <summary>
        /// Gets the CloudVpnGateways client.
        /// </summary>
        CloudVpnGatewaysClient CloudVpnGateways { get; }

        /// <summary>
        /// Gets the CloudRobotFeatures client.
        /// </summary>
        CloudRobotFeaturesClient CloudRobotFeatures { get; }

        /// <summary>
        /// Gets the Config.
        /// </summary>
        NSwagClientConfig Config { get; }

        /// <summary>
        /// Gets the Connections client.
        /// </summary>
        ConnectionsClient Connections { get; }

        /// <summary>
        /// Gets the CredentialsProxies client.
        /// </summary>
        CredentialsProxiesClient CredentialsProxies { get; }

        /// <summary>
        /// Gets the CredentialStores client.
        /// </summary>
        CredentialStoresClient CredentialStores { get; }

        /// <summary>
        /// Gets or sets the CurrentTenant.
        /// </summary>
        TenantDto CurrentTenant { get; set; }

        /// <summary>
        /// Gets or sets the Default organization unit.
        /// </summary>
        OrganizationUnitDto DefaultOrganizationUnit { get; set; }

        /// <summary>
        /// Gets or sets the CurrentUser.
        /// </summary>
        UserDto CurrentUser { get; set; }

        /// <summary>
        /// Gets or sets the DefaultCredentialStoreId.
        /// </summary>
        long DefaultCredentialStoreId { get; set; }

        /// <summary>
        /// Gets or sets the AdminRoleId.
        /// </summary>
        int AdminRoleId { get; set; }

        /// <summary>
        /// Gets the DirectoryService client.
        /// </summary>
        DirectoryServiceClient DirectoryService { get; }

        /// <summary>
        /// Gets the DocumentModule client.
        /// </summary>
        DocumentModuleClient DocumentModule { get; }

        /// <summary>
        /// Gets the Environments client.
        /// </summary>
        EnvironmentsClient Environments { get; }

        /// <summary>
        /// Gets the ErrorLogsMonitoring client.
        /// </summary>
        ErrorLogsMonitoringClient ErrorLogsMonitoring { get; }

        /// <summary>
        /// Gets the ExecutionMedia client.
        /// </summary>
        ExecutionMediaClient ExecutionMedia { get; }

        /// <summary>
        /// Gets the Exports client.
        /// </summary>
        ExportsClient Exports { get; }

        /// <summary>
        /// Gets the Features client.
        /// </summary>
        FeaturesClient Features { get; }

        /// <summary>
        /// Gets the FolderMigration client.
        /// </summary>
        FolderMigrationClient FolderMigration { get; }

        /// <summary>
        /// Gets the Folders client.
        /// </summary>
        FoldersClient Folders { get; }

        /// <summary>
        /// Gets the FoldersNavigation client.
        /// </summary>
        FoldersNavigationClient FoldersNavigation { get; }

        /// <summary>
        /// Gets the FormatModule client.
        /// </summary>
        FormatModuleClient FormatModule { get; }

        /// <summary>
        /// Gets the GenericTasks client.
        /// </summary>
        GenericTasksClient GenericTasks { get; }

        /// <summary>
        /// Gets the HttpClient client.
        /// </summary>
        System.Net.Http.HttpClient HttpClient { get; }

        /// <summary>
        /// Gets the HttpTriggers client.
        /// </summary>
        HttpTriggersClient HttpTriggers { get; }

        /// <summary>
        /// Gets the HttpTriggersInvocation client.
        /// </summary>
        HttpTriggerInvocationClient HttpTriggersInvocation { get; }

        /// <summary>
        /// Gets the Hydration client.
        /// </summary>
        HydrationClient Hydration { get; }

        /// <summary>
        /// Gets the HypervisorApi client.
        /// </summary>
        HypervisorApiClient HypervisorApi { get; }

        /// <summary>
        /// Gets the JobEvents client.
        /// </summary>
        JobEventsClient JobEvents { get; }

        /// <summary>
        /// Gets the Jobs client.
        /// </summary>
        JobsClient Jobs { get; }

        /// <summary>
        /// Gets the JobsMonitoring client.
        /// </summary>
        JobsMonitoringClient JobsMonitoring { get; }

        /// <summary>
        /// Gets the JobTriggers client.
        /// </summary>
        JobTriggersClient JobTriggers { get; }

        /// <summary>
        /// Gets the Libraries client.
        /// </summary>
        LibrariesClient Libraries { get; }

        /// <summary>
        /// Gets the LicensesNamedUser client.
        /// </summary>
        LicensesNamedUserClient LicensesNamedUser { get; }

        /// <summary>
        /// Gets the LicensesRuntime client.
        /// </summary>
        LicensesRuntimeClient LicensesRuntime { get; }

        /// <summary>
        /// Gets the Licensing client.
        /// </summary>
        LicensingClient Licensing { get; }

        /// <summary>
        /// Gets the Logs client.
        /// </summary>
        LogsClient Logs { get; }

        /// <summary>
        /// Gets the Machines client.
        /// </summary>
        MachinesClient Machines { get; }

        /// <summary>
        /// Gets the MachinesMonitoring client.
        /// </summary>
        MachinesMonitoringClient MachinesMonitoring { get; }

        /// <summary>
        /// Gets the Maintenance client.
        /// </summary>
        MaintenanceClient Maintenance { get; }

        /// <summary>
        /// Gets the Management client.
        /// </summary>
        ManagementClient Management { get; }

        /// <summary>
        /// Gets the Media client.
        /// </summary>
        MediaClient Media { get; }

        /// <summary>
        /// Gets the OrganizationUnits client.
        /// </summary>
        OrganizationUnitsClient OrganizationUnits { get; }

        /// <summary>
        /// Gets the PackageFeeds client.
        /// </summary>
        PackageFeedsClient PackageFeeds { get; }

        /// <summary>
        /// Gets the Permissions client.
        /// </summary>
        PermissionsClient Permissions { get; }

        /// <summary>
        /// Gets the PersonalWorkspaces client.
        /// </summary>
        PersonalWorkspacesClient PersonalWorkspaces { get; }

        /// <summary>
        /// Gets the Pipelines client.
        /// </summary>
        PipelinesClient Pipelines { get; }

        /// <summary>
        /// Gets the Processes client.
        /// </summary>
        ProcessesClient Processes { get; }

        /// <summary>
        /// Gets the ProcessSchedules client.
        /// </summary>
        ProcessSchedulesClient ProcessSchedules { get; }

        /// <summary>
        /// Gets the ProductInstallations client.
        /// </summary>
        ProductInstallationsClient ProductInstallations { get; }

        /// <summary>
        /// Gets the ProductVersions client.
        /// </summary>
        ProductVersionsClient ProductVersions { get; }

        /// <summary>
        /// Gets the ResourceOverwrites client.
        /// </summary>
        ResourceOverwritesClient ResourceOverwrites { get; }

        /// <summary>
        /// Gets the ResourceProviderClient client.
        /// </summary>
        ResourceProviderClient ResourceProviderClient { get; }

        /// <summary>
        /// Gets the QueueDefinitions client.
        /// </summary>
        QueueDefinitionsClient QueueDefinitions { get; }

        /// <summary>
        /// Gets the QueueItemComments client.
        /// </summary>
        QueueItemCommentsClient QueueItemComments { get; }

        /// <summary>
        /// Gets the QueueItemEvents client.
        /// </summary>
        QueueItemEventsClient QueueItemEvents { get; }

        /// <summary>
        /// Gets the QueueItems client.
        /// </summary>
        QueueItemsClient QueueItems { get; }

        /// <summary>
        /// Gets the QueueProcessingRecords client.
        /// </summary>
        QueueProcessingRecordsClient QueueProcessingRecords { get; }

        /// <summary>
        /// Gets the QueueRetention client.
        /// </summary>
        QueueRetentionClient QueueRetention { get; }

        /// <summary>
        /// Gets the Queues client.
        /// </summary>
        QueuesClient Queues { get; }

        /// <summary>
        /// Gets the QueuesMonitoring client.
        /// </summary>
        QueuesMonitoringClient QueuesMonitoring { get; }

        /// <summary>
        /// Gets the QueuesSlaMonitoring client.
        /// </summary>
        QueuesSlaMonitoringClient QueuesSlaMonitoring { get; }

        /// <summary>
        /// Gets the ReleaseRetention client.
        /// </summary>
        ReleaseRetentionClient ReleaseRetention { get; }

        /// <summary>
        /// Gets the TaskRetention client.
        /// </summary>
        TaskRetentionClient TaskRetention { get; }

        /// <summary>
        /// Gets the TaskMetadata client.
        /// </summary>
        TaskMetadataClient TaskMetadata { get; }

        /// <summary>
        /// Gets the Releases client.
        /// </summary>
        ReleasesClient Releases { get; }

        /// <summary>
        /// Gets the RemoteControl client.
        /// </summary>
        RemoteControlClient RemoteControl { get; }

        /// <summary>
        /// Gets the ResourceCatalogMessageBus client.
        /// </summary>
        ResourceCatalogMessageBusClient ResourceCatalogMessageBus { get; }

        /// <summary>
        /// Gets the ResourceSearch client.
        /// </summary>
        ResourceSearchClient ResourceSearch { get; }

        /// <summary>
        /// Gets the RobotDebug client.
        /// </summary>
        RobotDebugClient RobotDebug { get; }

        /// <summary>
        /// Gets the RobotLogs client.
        /// </summary>
        RobotLogsClient RobotLogs { get; }

        /// <summary>
        /// Gets the RobotMappings client.
        /// </summary>
        RobotMappingsClient RobotMappings { get; }

        /// <summary>
        /// Gets the Robots client.
        /// </summary>
        RobotsClient Robots { get; }

        /// <summary>
        /// Gets the RobotsMonitoring client.
        /// </summary>
        RobotsMonitoringClient RobotsMonitoring { get; }

        /// <summary>
        /// Gets the RobotsService client.
        /// </summary>
        RobotsServiceClient RobotsService { get; }

        /// <summary>
        /// Gets the Roles client.
        /// </summary>
        RolesClient Roles { get; }

        /// <summary>
        /// Gets the Secrets client.
        /// </summary>
        SecretsClient Secrets { get; }

        /// <summary>
        /// Gets the Serverless client.
        /// </summary>
        ServerlessClient Serverless { get; }

        /// <summary>
        /// Gets the Sessions client.
        /// </summary>
        SessionsClient Sessions { get; }

        /// <summary>
        /// Gets the Settings client.
        /// </summary>
        SettingsClient Settings { get; }

        /// <summary>
        /// Gets the Stats client.
        /// </summary>
        StatsClient Stats { get; }

        /// <summary>
        /// Gets the Status client.
        /// </summary>
        StatusClient Status { get; }

        /// <summary>
        /// Gets the StudioWeb client.
        /// </summary>
        StudioWebClient StudioWeb { get; }

        /// <summary>
        /// Gets the SystemBuckets client.
        /// </summary>
        SystemBucketsClient SystemBuckets { get; }

        /// <summary>
        /// Gets the TaskActivities client.
        /// </summary>
        TaskActivitiesClient TaskActivities { get; }

        /// <summary>
        /// Gets the TaskCatalogs client.
        /// </summary>
        TaskCatalogsClient TaskCatalogs { get; }

        /// <summary>
        /// Gets the TaskDefinitions client.
        /// </summary>
        TaskDefinitionsClient TaskDefinitions { get; }

        /// <summary>
        /// Gets the AppTasks client.
        /// </summary>
        AppTasksClient AppTasks { get; }

        /// <summary>
        /// Gets the TaskFormLayouts client.
        /// </summary>
        TaskFormLayoutsClient TaskFormLayouts { get; }

        /// <summary>
        /// Gets the TaskForms client.
        /// </summary>
        TaskFormsClient TaskForms { get; }

        /// <summary>
        /// Gets the TaskNotes client.
        /// </summary>
        TaskNotesClient TaskNotes { get; }

        /// <summary>
        /// Gets the Tasks client.
        /// </summary>
        TasksClient Tasks { get; }

        /// <summary>
        /// Gets the TasksSummary client.
        /// </summary>
        TasksSummaryClient TasksSummary { get; }

        /// <summary>
        /// Gets the TaskProvider client.
        /// </summary>
        TaskProviderClient TaskProvider { get; }

        /// <summary>
        /// Gets the TaskSla client.
        /// </summary>
        TaskSlaClient TaskSla { get; }

        /// <summary>
        /// Gets the TenantDecommissions client.
        /// </summary>
        TenantDecommissionsClient TenantDecommissions { get; }

        /// <summary>
        /// Gets the TenantInstance client.
        /// </summary>
        TenantInstanceClient TenantInstance { get; }

        /// <summary>
        /// Gets the TenantMigration client.
        /// </summary>
        MigrationClient TenantMigrations { get; }

        /// <summary>
        /// Gets the Tenants client.
        /// </summary>
        TenantsClient Tenants { get; }

        /// <summary>
        /// Gets the TestProvision client.
        /// </summary>
        TestProvisionClient TestProvision { get; }

        /// <summary>
        /// Gets the TestAutomation client.
        /// </summary>
        TestAutomationClient TestAutomation { get; }

        /// <summary>
        /// Gets the TestAutomationMigration client.
        /// </summary>
        TestAutomationMigrationClient TestAutomationMigration { get; }

        /// <summary>
        /// Gets the TestCaseDefinitions client.
        /// </summary>
        TestCaseDefinitionsClient TestCaseDefinitions { get; }

        /// <summary>
        /// Gets the TestCaseExecutions client.
        /// </summary>
        TestCaseExecutionsClient TestCaseExecutions { get; }

        /// <summary>
        /// Gets the TestDataQueueActions client.
        /// </summary>
        TestDataQueueActionsClient TestDataQueueActions { get; }

        /// <summary>
        /// Gets the TestDataQueueItems client.
        /// </summary>
        TestDataQueueItemsClient TestDataQueueItems { get; }

        /// <summary>
        /// Gets the TestDataQueues client.
        /// </summary>
        TestDataQueuesClient TestDataQueues { get; }

        /// <summary>
        /// Gets the TestSetExecutions client.
        /// </summary>
        TestSetExecutionsClient TestSetExecutions { get; }

        /// <summary>
        /// Gets the TestSets client.
        /// </summary>
        TestSetsClient TestSets { get; }

        /// <summary>
        /// Gets the TestSetSchedules client.
        /// </summary>
        TestSetSchedulesClient TestSetSchedules { get; }

        /// <summary>
        /// Gets the TestSupport client.
        /// </summary>
        TestSupportClient TestSupport { get; }

        /// <summary>
        /// Gets the Translations client.
        /// </summary>
        TranslationsClient Translations { get; }

        /// <summary>
        /// Gets the UpdateRequests client.
        /// </summary>
        UpdateRequestsClient UpdateRequests { get; }

        /// <summary>
        /// Gets the UpdateServer client.
        /// </summary>
        UpdateServerClient UpdateServer { get; }

        /// <summary>
        /// Gets the Users client.
        /// </summary>
        UsersClient Users { get; }

        /// <summary>
        /// Gets the VideoRecording client.
        /// </summary>
        VideoRecordingClient VideoRecording { get; }

        /// <summary>
        /// Gets the Webhooks client.
        /// </summary>
        WebhooksClient Webhooks { get; }

        /// <summary>
        /// Gets the MessageBus client.
        /// </summary>
        MessageBusClient MessageBus { get; }

        /// <summary>
        /// Gets the RequestCounters client.
        /// </summary>
        RequestCountersClient RequestCounters { get; }

        /// <summary>
        /// Gets the AutopilotForRobotsData client.
        /// </summary>
        AutopilotForRobotsDataClient AutopilotForRobotsData { get; }

        /// <summary>
        /// Gets the TasksActionableMessage client.
        /// </summary>
        TasksActionableMessageClient TasksActionableMessage { get; }

        /// <summary>
        /// Gets the BusinessRules client.
        /// </summary>
        BusinessRulesClient BusinessRules { get; }
    }
}
