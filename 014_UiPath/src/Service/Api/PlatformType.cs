/*
 * Operating system kinds; Unknown is zero, so it is the default value.
 */
namespace UiPath.Service.Api
{
    public enum PlatformType
    {
        Unknown,
        Windows,
        Linux,
        OSX
    }
}
