using System;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio.Analytics.Helpers
{
    /// <summary>
    /// Starts an operation when made and sends it when disposed, so the properties set on
    /// TelemetryOperation in between go with it. Without a provider nothing is sent.
    /// </summary>
    public sealed class TelemetryOperationScope<T> : IDisposable where T : TelemetryOperation
    {
        private readonly IOperation _operation;

        public TelemetryOperationScope(ITelemetryProviderExtended telemetryProvider, T telemetryOperation)
        {
            TelemetryOperation = telemetryOperation;
            _operation = telemetryProvider?.StartOperation(telemetryOperation);
        }

        public T TelemetryOperation { get; }

        public void Dispose()
        {
            _operation?.End();
            _operation?.Dispose();
        }
    }
}
