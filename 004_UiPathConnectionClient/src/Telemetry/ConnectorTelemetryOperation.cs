using System.Runtime.CompilerServices;
using System.IO;
using TelemetryClient.Contracts.Attributes;

namespace UiPath.ConnectionClient.Telemetry;

internal class ConnectorTelemetryOperation : BaseTelemetryOperation
    {
        /// <summary>
        /// Connector is static, so every instance reports the connector passed to the most recently
        /// constructed operation.
        /// </summary>
        [TelemetryProperty]
        public static string Connector { get; set; }

        public ConnectorTelemetryOperation(
            string connector,
            [CallerFilePath] string callerFile = "",
            [CallerMemberName] string callerMethod = "")
            : base(string.Concat(Path.GetFileNameWithoutExtension(callerFile), ".", callerMethod))
        {
            Connector = connector;
        }
    }
