/*
 * Raises cloud status change events and exposes a LastStatus value of the same argument type.
 */
using UiPath.Service.Api;

namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudStatusCallback
{
    event EventHandler<RobotInfoChangedArgs> CloudStatusChanged;
    RobotInfoChangedArgs LastStatus { get; }
}
