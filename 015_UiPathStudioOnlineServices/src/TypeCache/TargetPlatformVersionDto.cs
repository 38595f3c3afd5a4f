/*
 * Lists target .NET versions, with net6 as the default zero value.
 */
namespace UiPath.Studio.OnlineServices.TypeCache;

public enum TargetPlatformVersionDto
{
    net6,
    net8
}
