/*
 * Flag values: SmallIcon is 0x101 and LargeIcon is 0x100, so they share the 0x100 bit and differ
 * only in bit 0.
 */
namespace UiPath.Studio.Shared.Utilities
{
    public enum ShellIconSize : uint
    {
        None = 0x000000,
        SmallIcon = 0x100 | 0x000001,
        LargeIcon = 0x100 | 0x000000
    }
}
