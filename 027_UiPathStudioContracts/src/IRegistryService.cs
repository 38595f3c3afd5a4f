/*
 * Reads, writes, enumerates and deletes registry data by hive, key path and value name; Get32View
 * reads through the 32-bit view.
 */
namespace UiPath.Studio.Contracts
{
    public interface IRegistryService
    {
        T Get<T>(RegistryType type, string key, string name);
        T Get32View<T>(RegistryType type, string key, string name);
        string[] GetSubKeyNames(RegistryType type, string keyName);
        string[] GetValueNames(RegistryType type, string keyName);
        bool Set<T>(RegistryType type, string key, string name, T value);
        bool Delete(RegistryType type, string key, bool recursive);
    }
}
