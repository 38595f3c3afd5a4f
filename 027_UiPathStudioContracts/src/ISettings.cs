/*
 * Groups four settings contracts: setting view models with an async commit hook and a priority, a
 * string provider keyed by configuration, a typed settings store scoped by profile or profile key,
 * and a storage service that loads and saves per project directory and adds SetValue to the
 * provider.
 */
using System;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.Contracts
{
    public interface ISettingViewModel
    {
        Func<Task<bool>> CommitContextAsync { get; set; }
        void Initialize();
        bool IsEnabled { get; set; }
        int Priority { get; set; }
    }

    public interface ISettingsProvider
    {
        string GetValue(string key, ProjectConfiguration configuration);
    }

    public interface ISettingsService
    {
        /// <summary>
        /// The new() constraint lets implementations construct a T, for example when nothing is
        /// stored for it.
        /// </summary>
        T TryGetSettingObject<T>(IProfile profile = null) where T : new();
        T GetSettingObject<T>(IProfile profile = null) where T : new();
        T GetSettingObjectForKey<T>(string profileKey) where T : new();
        void SetSettingObject<T>(T value, IProfile profile = null);
        void SetSettingObjectForKey<T>(T value, string profileKey);
        void DeleteSettingObjectForKey<T>(T value, string profileKey);
        void ResetSettings();
        void SetInSettingObject<T>(Action<T> setAction, IProfile profile = null) where T : new();

        event EventHandler SettingsFileReset;
        event EventHandler SettingsChanged;

        /// <summary>
        /// Returns a disposable handle; disposing it closes the update scope.
        /// </summary>
        IDisposable BeginUpdate();
    }

    public interface ISettingsStorageService : IApiSettingsEvents, ISettingsProvider, IDisposable
    {
        Task Load(string projectDirectory);

        Task Load(string projectDirectory, bool raiseUpdate);

        Task<UpdateSettingsArgs> Save(string projectDirectory);

        Task SaveDelayed();

        void SetValue(string key, string value, ProjectConfiguration configuration, string categoryKey = null);

        System.Threading.Tasks.Task WaitForLoadAsync();
    }
}
