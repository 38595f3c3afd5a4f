/*
 * Builds the action control description used for a project-repair control.
 */
namespace UiPath.Studio.Contracts
{
    public interface IDependencyManagementUiService
    {
        ActionControlDescription CreateRepairProjectControlDescription();
    }
}
