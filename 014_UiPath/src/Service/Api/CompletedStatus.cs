/*
 * Enumerates job completion outcomes, with Succeeded as the zero default value.
 */
namespace UiPath.Service.Api;

public enum CompletedStatus
{
    Succeeded,
    Stopped,
    Failed
}
