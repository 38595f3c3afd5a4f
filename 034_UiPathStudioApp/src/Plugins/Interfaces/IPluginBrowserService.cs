/*
 * Shows the plugin browser dialog and returns a nullable bool result.
 */
using System.Threading.Tasks;
using UiPath.Studio.App.Plugins.Models;

namespace UiPath.Studio.App.Plugins.Interfaces;

public interface IPluginBrowserService
{
    Task<bool?> ShowDialog(ShowPluginBrowserArgs args);
}
