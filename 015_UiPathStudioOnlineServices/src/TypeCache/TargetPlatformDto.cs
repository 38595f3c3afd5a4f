/*
 * Lists target platforms, with CrossPlatform as the default zero value.
 */
namespace UiPath.Studio.OnlineServices.TypeCache;

public enum TargetPlatformDto
{
    CrossPlatform,
    Windows
}
