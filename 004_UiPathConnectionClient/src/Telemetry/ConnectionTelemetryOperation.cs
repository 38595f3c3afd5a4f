using System.Runtime.CompilerServices;
using System.IO;
using TelemetryClient.Contracts.Attributes;

namespace UiPath.ConnectionClient.Telemetry;

public class ConnectionTelemetryOperation : BaseTelemetryOperation
    {
        /// <summary>
        /// ConnectionId is per instance, so every instance reports the id passed to its own
        /// constructor.
        /// </summary>
        [TelemetryProperty]
        public string ConnectionId { get; set; }

        public ConnectionTelemetryOperation(
            string connectionId,
            [CallerFilePath] string callerFile = "",
            [CallerMemberName] string callerMethod = "")
            : base(string.Concat(Path.GetFileNameWithoutExtension(callerFile), ".", callerMethod))
        {
            ConnectionId = connectionId;
        }
    }
