/*
 * Looks up localized strings through IResourceManager and falls back to the key itself whenever no
 * string can be found.
 */
using System.Resources;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class ResourceManagerWrapper : IResourceManager
    {
        private readonly ResourceManager _resourceManager;

        public ResourceManagerWrapper(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public string GetString(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // Null, empty or whitespace names are returned unchanged.
                return name;
            }

            try
            {
                // A null manager, a missing resource or any lookup exception returns the key, so
                // GetString("Save") yields "Save" when nothing matches.
                return _resourceManager?.GetString(name) ?? name;
            }
            catch
            {
                return name;
            }
        }
    }
}
