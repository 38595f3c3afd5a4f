/*
 * Studio editions with explicit numeric values; Undefined is 0, the default for an unset field.
 */
namespace UiPath.Studio.Shared
{
    /// <summary>
    /// Represents Studio's editions.
    /// </summary>
    public enum Edition
    {
        Undefined = 0,

        Community = 1,

        Academic = 2,

        Trial = 3,

        Enterprise = 4,

        UiPathers = 5
    }
}
