/*
 * Sets the trigger scope: project, file or activity, numbered from zero.
 */
namespace UiPath.Studio.Contracts
{
    public enum TriggerType
    {
        Project = 0,
        File = 1,
        Activity = 2
    }
}
