/*
 * Collects HTTP header names exchanged with the service, plus helpers that build the robot-key
 * Authorization header and a User-Agent value from the running application's version.
 */
using System.Collections.Generic;
using System.Reflection;

namespace UiPath.Service.Api
{
    public static class UiPathHttpHeaders
    {
        public const string License = "X-ROBOT-LICENSE";
        public const string Machine = "X-ROBOT-MACHINE";
        public const string EncodedMachine = "X-ROBOT-MACHINE-ENCODED";
        public const string Agent = "X-ROBOT-AGENT";
        public const string EncodedServiceUserName = "X-ROBOT-SERVICE-USERNAME-ENCODED";
        public const string InstallationId = "X-UIPATH-INSTALLATION-ID";
        public const string InstallationVersion = "X-UIPATH-INSTALLATION-VERSION";

        public const string Version = "X-ROBOT-VERSION";
        public const string StudioVersion = "X-STUDIO-VERSION";

        public const string ApiVersion = "api-supported-versions";

        public const string Localization = "X-UIPATH-Localization";

        public const string Tenant = "X-UIPATH-TenantId";
        public const string FolderId = "X-UIPATH-OrganizationUnitId";
        public const string PreviewProject = "x-uipath-preview-project";
        public const string EncodedFolderPath = "X-UIPATH-FolderPath-Encoded";
        
        public const string Authorization = "Authorization";
        public const string JobKey = "X-UIPATH-JobKey";
        public const string MachineId = "X-UIPATH-MachineId";

        public const string UserAgent = "User-Agent";
        public const string ClientName = "X-UiPath-ClientName";
        public const string ClientVersion = "X-UiPath-ClientVersion";
        public const string ClientLicense = "X-UiPath-License";

        public const string AccountName = "X-UiPath-Internal-AccountName";
        public const string AccountId = "X-UiPath-Internal-AccountId";

        public const string ErrorReason = "X-UiPath-Error-Reason";

        public const string CorrelationId = "X-UiPath-CorrelationId";

        public const string ProjectId = "X-UiPath-StudioProjectId";

        public const string SkipWhiteList = "X-UiPath-SkipWhiteList";

        /// <summary>
        /// Uses the entry assembly, or the executing assembly when there is none; it is read once
        /// when the type initializes.
        /// </summary>
        private static readonly string _appVersion = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();

        /// <summary>
        /// For robot key "abc" this gives ("Authorization", "UiRobot abc").
        /// </summary>
        public static KeyValuePair<string, string> GetRobotKeyHeader(string robotKey)
           => new KeyValuePair<string, string>(Authorization, "UiRobot " + robotKey);

        public static string GetUserAgentValue(string appName) => $"{appName}/{_appVersion}";
    }
}
