/*
 * Builds an IAttendedOperations proxy on the user services pipe, with the given events object
 * registered as the callback contract.
 */
using UiPath.Ipc;

namespace UiPath.Service.Api;

public static class AttendedOperationsProxyFactory
{
    public static IAttendedOperations Create(IAttendedEvents events)
    {
        var callback = Communication.GivenCallback(events);

        return callback.CreateUserServiceProxy<IAttendedOperations>();
    }
}
