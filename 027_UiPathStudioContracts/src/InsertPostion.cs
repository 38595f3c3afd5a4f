/*
 * Sets the insert position for IRibbonManagementService.AddGroup, which defaults to After.
 */
namespace UiPath.Studio.Contracts
{
    public enum InsertPostion
    {
        Before = 0,
        After = 1
    }
}
