using TelemetryClient.Contracts.Model;

namespace UiPath.Studio.Analytics.Operations
{
    /// <summary>
    /// An operation the IDE sends; its [TelemetryProperty] members are read when it ends.
    /// </summary>
    public class StudioTelemetryOperation : TelemetryOperation
    {
        public StudioTelemetryOperation(string name) : base(name)
        {
        }
    }
}
