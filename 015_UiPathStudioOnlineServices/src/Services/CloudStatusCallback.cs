/*
 * Relays robot info changes as CloudStatusChanged events and keeps the latest one in LastStatus,
 * which is set before subscribers run so they can read it.
 */
using System;
using System.Threading.Tasks;
using UiPath.Service.Api;

namespace UiPath.Studio.OnlineServices.Services;

public sealed class CloudStatusCallback : ICloudStatusCallback, IStudioEvents
{
    /// <inheritdoc/>
    public event EventHandler<RobotInfoChangedArgs> CloudStatusChanged;

    public RobotInfoChangedArgs LastStatus { get; private set; }

    public Task OnRobotInfoChanged(RobotInfoChangedArgs args)
    {
        LastStatus = args;
        CloudStatusChanged?.Invoke(this, args);
        return Task.CompletedTask;
    }
}
