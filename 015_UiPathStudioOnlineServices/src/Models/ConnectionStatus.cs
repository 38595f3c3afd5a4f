/*
 * Enumerates the states a connection can report; Undefined is the default zero value.
 */
namespace UiPath.Studio.OnlineServices.Models;

public enum ConnectionStatus
{
    Undefined,
    Orchestrator,
    NoOrchestrator,
    NotAvailable,
    UnknownError
}
