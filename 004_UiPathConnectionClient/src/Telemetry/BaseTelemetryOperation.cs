/*
 * Telemetry operation base tied to the shared container. The caller-info constructor names the
 * operation from its caller, so a call from method Load in Client.cs gives "Client.Load".
 */
using System.IO;
using System.Runtime.CompilerServices;
using TelemetryClient.Contracts.Model;

namespace UiPath.ConnectionClient.Telemetry;

#pragma warning disable CA2252
public class BaseTelemetryOperation : TelemetryOperation
{
    public BaseTelemetryOperation(
        [CallerFilePath] string callerFile = "",
        [CallerMemberName] string callerMethod = "")
        : this(string.Concat(Path.GetFileNameWithoutExtension(callerFile), ".", callerMethod))
    { }

    public BaseTelemetryOperation(string operationName)
        : base(operationName, telemetryContainer: TelemetryConstants.Container)
    { }
}
#pragma warning restore CA2252
