/*
 * RobotLogModel holds one robot log entry, and CreateRandomRobotLog fills an entry for tests with
 * random identity and message text. ToJObject turns any entry into a JSON object whose property
 * names are camelCase and whose enums are written as their names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using UiPath.Orchestrator.Web.ClientV3.Helpers;

namespace UiPath.Orchestrator.Web.ClientV3
{
    public class RobotLogModel
    {
        public string RobotName { get; set; }

        public string JobId { get; set; }

        public DateTime TimeStamp { get; set; }

        public System.Diagnostics.TraceEventType Level { get; set; }

        public string WindowsIdentity { get; set; }

        public string ProcessName { get; set; }

        public string Message { get; set; }

        public long? MachineId { get; set; }

        public long? OrganizationUnitId { get; set; }

        /// <summary>
        /// Serializes to a string and parses it back so the camelCase resolver and the string enum
        /// converter shape the result, for example Level Information becomes "level":
        /// "Information".
        /// </summary>
        public JObject ToJObject()
        {
            var serializerSettings = new JsonSerializerSettings
            {
                Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() },
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JObject.Parse(JsonConvert.SerializeObject(this, serializerSettings));
        }

        public static RobotLogModel CreateRandomRobotLog(
            RobotDto robot = null,
            System.Diagnostics.TraceEventType logLevel = System.Diagnostics.TraceEventType.Information,
            string jobKey = null,
            string releaseName = null,
            DateTime? timeStamp = null,
            long? organizationUnitId = null)
        {
            // A missing job key falls back to the string form of Guid.Empty, so JobId is never
            // null.
            jobKey = jobKey ?? Guid.Empty.ToString();
            // With no robot, RobotName and MachineId stay null, and TimeStamp defaults to the
            // current UTC time.
            return new RobotLogModel
            {
                RobotName = robot?.Name,
                JobId = jobKey,
                TimeStamp = timeStamp ?? DateTime.UtcNow,
                Level = logLevel,
                WindowsIdentity = RandomResourceGenerator.RandomString(10),
                ProcessName = releaseName,
                Message = RandomResourceGenerator.RandomString(20),
                MachineId = robot?.MachineId,
                OrganizationUnitId = organizationUnitId
            };
        }
    }
}
