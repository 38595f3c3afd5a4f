using System.Runtime.CompilerServices;
using System.IO;
using TelemetryClient.Contracts.Attributes;

namespace UiPath.ConnectionClient.Telemetry;

public class ConnectionTelemetryOperation : BaseTelemetryOperation
    {
        /// <summary>
        /// ConnectionId is static, so every instance reports the id passed to the most recently
        /// constructed operation.
        /// </summary>
        [TelemetryProperty]
        public static string ConnectionId { get; set; }

        public ConnectionTelemetryOperation(
            string connectionId,
            [CallerFilePath] string callerFile = "",
            [CallerMemberName] string callerMethod = "")
            : base(string.Concat(Path.GetFileNameWithoutExtension(callerFile), ".", callerMethod))
        {
            ConnectionId = connectionId;
        }
    }
