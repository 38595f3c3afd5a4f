using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Project.ProjectSettings
{
    /// <summary>
    /// Holds settings values separately for each ProjectConfiguration, passing every set and get to
    /// one SettingsValuesContainer kept per configuration.
    /// </summary>
    public sealed class SettingsCache : ISettingsCache, ISettingsCacheReader, ISettingsCacheWriter
    {
        private readonly Dictionary<ProjectConfiguration, SettingsValuesContainer> _valueContainers
            = new Dictionary<ProjectConfiguration, SettingsValuesContainer>(Enum.GetValues(typeof(ProjectConfiguration)).Length);

        public SettingsCache()
        {
            // Filling a container for every enum value up front lets the set and get methods index
            // the dictionary for any defined configuration without checking first.
            Clear();
        }

        public void Clear()
        {
            foreach (var configuration in Enum.GetValues(typeof(ProjectConfiguration)).OfType<ProjectConfiguration>())
            {
                // Assigning through the indexer adds or replaces each entry, so the same loop
                // serves both the first fill and later resets.
                _valueContainers[configuration] = new SettingsValuesContainer();
            }
        }

        public void SetSerializedValue(string key, string serializedValue, ProjectConfiguration configuration)
        {
            _valueContainers[configuration].SetSerializedValue(key, serializedValue);
        }

        public void SetValue<T>(string key, T value, ProjectConfiguration configuration)
        {
            _valueContainers[configuration].SetValue(key, value);
        }

        public bool TryGetValue<T>(string key, ProjectConfiguration configuration, out T value)
        {
            return _valueContainers[configuration].TryGetValue(key, out value);
        }
    }
}
