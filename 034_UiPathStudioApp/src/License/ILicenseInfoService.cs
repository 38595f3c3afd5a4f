/*
 * Gives the current Studio license and an async event raised on license initialization.
 */
using System;
using UiPath.Shared;

namespace UiPath.Studio.App.License
{
    public interface ILicenseInfoService
    {
        StudioLicense License { get; }
        event AsyncEventHandler<EventArgs> LicenseInitialized;
    }
}
