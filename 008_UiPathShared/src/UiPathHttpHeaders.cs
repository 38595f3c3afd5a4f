/*
 * Names the HTTP header keys used by robot requests and builds the Authorization header that
 * carries a robot key.
 */
using System.Collections.Generic;

namespace UiPath.Shared
{

    public static class UiPathHttpHeaders
    {

        public const string License = "X-ROBOT-LICENSE";

        public const string Machine = "X-ROBOT-MACHINE";

        public const string EncodedMachine = "X-ROBOT-MACHINE-ENCODED";

        public const string Version = "X-ROBOT-VERSION";

        public const string Localization = "X-UIPATH-Localization";

        public const string FolderId = "X-UIPATH-OrganizationUnitId";

        public const string EncodedFolderPath = "X-UIPATH-FolderPath-Encoded";
        public const string ApiVersion = "api-supported-versions";

        public static KeyValuePair<string, string> GetRobotKeyHeader(string robotKey)
        {
            // The value is the scheme UiRobot, one space, then the key unchanged; for example, key
            // abc gives UiRobot abc.
            return new KeyValuePair<string, string>("Authorization", "UiRobot " + robotKey);
        }
    }
}
