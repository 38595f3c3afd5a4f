/*
 * Enumerates media capture choices; Screenshots is the default because it has value zero.
 */
namespace UiPath.Models;

public enum MediaCaptureType
{
    Screenshots,
    Video,
    None
}
