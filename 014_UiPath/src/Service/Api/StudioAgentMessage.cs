/*
 * Studio-side message base that adds a master job id, plus the RobotInfo snapshot returned by
 * GetRobotInfoCore and its change notification.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Service.Api
{
    public class StudioAgentMessage : ClientProcessMessage
    {
        /// <summary>
        /// Guid.Empty unless the caller sets it.
        /// </summary>
        public Guid MasterJobId { get; set; }
    }

    public sealed class RobotInfo
    {
        public bool Offline { get; set; }
        public string LicenseSubscriptionCode { get; set; }
        /// <summary>
        /// Holds the license error as data, not as a thrown exception, when the info is returned.
        /// </summary>
        public Ipc.Error LicenseException { get; set; }
        public bool? OrchestratorMandatesLocalLicense { get; set; }
        public bool HasUnattendedRuntimes { get; set; }
        public ServerErrorCode LicenseErrorCode { get; set; }
        public RobotType? RobotType { get; set; }
        public Guid? RobotKey { get; set; }
        public string TenantKey { get; set; }
        public string OrganizationId { get; set; }
        public IReadOnlyDictionary<string, string> ExtendedSettings { get; set; }
    }

    public sealed class RobotInfoChangedArgs
    {
        public bool Offline { get; set; }
    }
}
