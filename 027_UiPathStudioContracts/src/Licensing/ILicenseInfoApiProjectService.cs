using System;
using UiPath.Service.Api;

namespace UiPath.Studio.Contracts.Licensing
{
  public interface ILicenseInfoApiProjectService
  {
    /// <summary>
    /// An event fired when the session information is updated. Used to update the UI to reflect the current user.
    /// </summary>
    /// <remarks>
    /// Value will be null is the host application doesn't have any user information saved (not logged in).
    /// </remarks>
    event EventHandler<UserInfoWrapper> UserStateChanged;

    /// <summary>
    /// Returns the import license information as seen by the host/shell application i.e. the bootstrap project.
    /// </summary>
    Edition GetLicenseEdition();

    /// <summary>
    /// Gets the user session status as it is known by the host application (i.e. Robot/Studio in the case of existing IPC methods).
    /// Value will be "Undefined" is the host application doesn't have any user information saved.
    /// </summary>
    UserInfoState GetUserInfoState();

    /// <summary>
    /// Gets the user name/email from the host application in the case of validly identified session (i.e. get user name/email when <see cref="GetUserInfoState"/> is <see cref="UserInfoState.Identified"/>).
    /// </summary>
    string GetUserId();
  }
}
