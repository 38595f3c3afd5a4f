/*
 * Loads and saves an installation record per plugin type, and gives each plugin type's NuGet cache
 * folder.
 */
using System.Threading.Tasks;
using UiPath.Studio.App.Plugins.Models;

namespace UiPath.Studio.App.Plugins.Interfaces;

public interface IPluginPackageRecordService
{
    Task<PluginPackageInstallationRecord> Load(string pluginType);
    Task Save(string pluginType, PluginPackageInstallationRecord record);
    string GetNugetCacheFolder(string pluginType);
}
