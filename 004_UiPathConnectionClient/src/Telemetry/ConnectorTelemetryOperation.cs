using System.Runtime.CompilerServices;
using System.IO;
using TelemetryClient.Contracts.Attributes;

namespace UiPath.ConnectionClient.Telemetry;

internal class ConnectorTelemetryOperation : BaseTelemetryOperation
    {
        /// <summary>
        /// Connector is per instance, so each operation reports the connector passed to its own
        /// constructor.
        /// </summary>
        [TelemetryProperty]
        public string Connector { get; set; }

        public ConnectorTelemetryOperation(
            string connector,
            [CallerFilePath] string callerFile = "",
            [CallerMemberName] string callerMethod = "")
            : base(string.Concat(Path.GetFileNameWithoutExtension(callerFile), ".", callerMethod))
        {
            Connector = connector;
        }
    }
