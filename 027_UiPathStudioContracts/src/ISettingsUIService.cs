/*
 * Registers setting view models under a location and a string key, unregisters them by the same
 * pair, and lists them per location.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface ISettingsUIService
    {
        void Register(SettingsLocations settingsLocation, ISettingViewModel settingViewModel, string key);
        void Unregister(SettingsLocations settingsLocation, string viewModelKey);
        IReadOnlyCollection<ISettingViewModel> GetSettings(SettingsLocations settingsLocation);
        event EventHandler SettingsChanged;
    }
}
