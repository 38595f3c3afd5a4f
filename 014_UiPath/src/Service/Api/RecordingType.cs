/*
 * Recording modes with fixed integer values; None, being zero, is the default.
 */
namespace UiPath.Service.Api;

public enum RecordingType
{
    None = 0,
    Failed = 1,
    All = 2
}
