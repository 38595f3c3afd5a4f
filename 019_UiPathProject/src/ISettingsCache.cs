/*
 * Splits a settings cache into reader and writer roles, with every value keyed by name and project
 * configuration. The combined interface adds Clear. Values can be stored typed or already
 * serialized.
 */
namespace UiPath.Project
{
    ///<summary> Abstracts SettingsCache which may be an independent cache or a wrapper above another class that stores a value </summary>
    public interface ISettingsCache: ISettingsCacheReader, ISettingsCacheWriter
    {
        void Clear();
    }

    public interface ISettingsCacheReader
    {
        bool TryGetValue<T>(string key, ProjectConfiguration configuration, out T value);
    }

    public interface ISettingsCacheWriter
    {
        void SetSerializedValue(string key, string serializedValue, ProjectConfiguration configuration);
        void SetValue<T>(string key, T value, ProjectConfiguration configuration);
    }
}
