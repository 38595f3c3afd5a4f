/*
 * Priority levels for registered services, with Default first and High last.
 */
namespace UiPath.Studio.Contracts
{
    public enum ServicePriority
    {
        Default,
        Normal,
        High
    }
}
