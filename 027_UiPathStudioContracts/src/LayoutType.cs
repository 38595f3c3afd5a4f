/*
 * Selects the Default or Debug layout and is the key for each tool window layout query.
 */
namespace UiPath.Studio.Contracts
{
    public enum LayoutType
    {
        Default = 0,
        Debug = 1
    }
}
