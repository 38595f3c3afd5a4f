/*
 * Variable scopes for search, numbered explicitly so values stay fixed if members are reordered.
 */
namespace UiPath.Studio.Contracts.Variables
{
    public enum SearchableVariableType
    {
        Local = 0,
        Global = 1,
        GlobalConstant = 2
    }
}
