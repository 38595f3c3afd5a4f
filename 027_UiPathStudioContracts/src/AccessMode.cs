/*
 * Names the two access modes, read-write and read-only, for file access.
 */
namespace UiPath.Studio.Contracts
{
    public enum AccessMode
    {
        ReadWrite,
        ReadOnly
    }
}
