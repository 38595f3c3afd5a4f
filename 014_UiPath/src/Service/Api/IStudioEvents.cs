/*
 * Event contract that notifies Studio when the robot info changes.
 */
namespace UiPath.Service.Api;

public interface IStudioEvents
{
    Task OnRobotInfoChanged(RobotInfoChangedArgs args);
}
