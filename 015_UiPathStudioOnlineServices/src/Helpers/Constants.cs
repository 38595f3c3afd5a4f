/*
 * Holds the JSON media type name for the online services helpers.
 */
namespace UiPath.Studio.OnlineServices.Helpers;

internal static class Constants
{
    public const string JsonMediaType = "application/json";
}
