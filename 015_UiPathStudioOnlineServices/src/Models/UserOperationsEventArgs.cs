/*
 * Event data carrying one user-info wrapper, fixed at construction and exposed read-only.
 */
using UiPath.Service.Api;

namespace UiPath.Studio.OnlineServices.Models;

public sealed class UserOperationsEventArgs : EventArgs
{
    public UserOperationsEventArgs(UserInfoWrapper userInfoWrapper) => UserInfoWrapper = userInfoWrapper;

    public UserInfoWrapper UserInfoWrapper { get; }
}
