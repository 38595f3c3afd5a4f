/*
 * Stores typed project settings by name, deletes single values, and saves or reloads them.
 */
namespace UiPath.Studio.Contracts
{
    public interface IProjectSettingsService
    {
        void Save();
        void Reload();

        void SetValue<T>(string settingsName, T projectSettings);

        T GetValue<T>(string settingsName);

        void DeleteValue(string settingsName);
    }
}
