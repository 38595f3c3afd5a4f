/*
 * Asynchronous contract that checks whether telemetry is enabled and tracks named events with JSON
 * payloads.
 */
namespace UiPath.Service.Api;

public interface IAssistantTelemetryOperations
{
    Task<bool> IsTelemetryEnabled();
    Task TrackEvent(string eventName, string jsonPayload);
}
