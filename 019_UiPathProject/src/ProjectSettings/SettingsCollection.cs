/*
 * Loads project settings from JSON files under a ".settings" folder per configuration and indexes
 * them by key and by file. SettingsReader keeps one SettingsConfigurationValues per configuration;
 * Load clears it, lists the top-level *.json files of that configuration's folder and reads each
 * as a flat string-to-string map. Each key is recorded against the file that first supplied it,
 * and a key seen again is logged and skipped. SettingsFileValues holds the raw pairs of one file
 * under a name whose extension is forced to .json.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Project.Interfaces;
using UiPath.Shared;
using UiPath.Shared.Extensions;

namespace UiPath.Project.ProjectSettings
{
    public sealed class SettingsConfigurationValues
    {
        /// <summary>
        /// Maps each settings key to the file that holds it; SetValue overwrites an existing
        /// mapping, so duplicate keys are kept out by the caller checking ContainsKey first.
        /// </summary>
        private readonly ConcurrentDictionary<string, SettingsFileValues> _keyToFile
            = new ConcurrentDictionary<string, SettingsFileValues>();

        /// <summary>
        /// Keyed by the lower-cased file name, so "Main.json" and "main.json" share one
        /// SettingsFileValues, which keeps the casing of the first name seen.
        /// </summary>
        private readonly ConcurrentDictionary<string, SettingsFileValues> _nameToFile
            = new ConcurrentDictionary<string, SettingsFileValues>();

        public void Clear()
        {
            _keyToFile.Clear();
            _nameToFile.Clear();
        }

        public bool ContainsKey(string key)
        {
            return _keyToFile.ContainsKey(key);
        }

        public IEnumerable<SettingsFileValues> EnumerateFiles()
        {
            // Sorting by name gives a stable order however the files were loaded in parallel.
            return _nameToFile.Values
                .OrderBy(s => s.FileName);
        }

        public string GetValue(string key)
        {
            return _keyToFile.TryGetValue(key, out var file) ? file.GetValue(key) : null;
        }

        public void SetValue(string key, string serializedValue, string fileName)
        {
            // The lock makes the find-or-create of a file and the write into its plain,
            // non-concurrent dictionary one step while several files load at once.
            lock (_nameToFile)
            {
                // The extension is forced before the lookup, so "Robot.txt" and "Robot.json"
                // resolve to the same entry.
                fileName = SettingsFileValues.FilterFileName(fileName);

                var invariantLowerCase = fileName.ToLowerInvariant();

                if (!_nameToFile.TryGetValue(invariantLowerCase, out var file))
                {
                    _nameToFile[invariantLowerCase] = file = new SettingsFileValues(fileName);
                }

                _keyToFile[key] = file;
                file.SetValue(key, serializedValue);
            }
        }
    }

    public sealed class SettingsFileValues
    {
        private readonly Dictionary<string, string> _values
            = new Dictionary<string, string>();

        public SettingsFileValues(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public static string FilterFileName(string fileName)
        {
            // Path.ChangeExtension replaces an existing extension or appends one: "a.cfg" becomes
            // "a.json", and "a" becomes "a.json".
            return Path.ChangeExtension(fileName, "json");
        }

        public string GetValue(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }

        public Dictionary<string, string> GetValues()
        {
            // Returns the live dictionary, so changes made by a caller alter this file's values.
            return _values;
        }

        public void SetValue(string key, string serializedValue)
        {
            _values[key] = serializedValue;
        }
    }

    public sealed class SettingsReader : ISettingsLoader
    {
        private readonly IFileSystemService _fileSystem;

        private readonly Dictionary<ProjectConfiguration, SettingsConfigurationValues> _configurations
            = new Dictionary<ProjectConfiguration, SettingsConfigurationValues>(Enum.GetValues(typeof(ProjectConfiguration)).Length);

        public SettingsReader(IFileSystemService fileSystem)
        {
            _fileSystem = fileSystem;

            // A container for every configuration is made up front so GetConfiguration and Load
            // can index without checking.
            foreach (var configuration in Enum.GetValues(typeof(ProjectConfiguration)).OfType<ProjectConfiguration>())
            {
                _configurations[configuration] = new SettingsConfigurationValues();
            }
        }

        public SettingsConfigurationValues GetConfiguration(ProjectConfiguration configuration)
        {
            return _configurations[configuration];
        }

        public string GetConfigurationDirectory(string projectDirectory, ProjectConfiguration configuration)
        {
            // The folder name is the enum value's name, e.g. project "C:\P" and a value named A
            // give "C:\P\.settings\A".
            return Path.Combine(projectDirectory, ".settings", configuration.ToString());
        }

        public void Load(string projectDirectory)
        {
            var configurations = Enum.GetValues(typeof(ProjectConfiguration)).OfType<ProjectConfiguration>();
            var parallelOptions = projectDirectory.GetDefaultParallelOptionsForNetworkPaths();

            // Configurations load concurrently, and the same options are passed on so each one
            // also reads its files in parallel.
            Parallel.ForEach(configurations, parallelOptions, configuration => Load(projectDirectory, configuration, parallelOptions));
        }

        public void Load(string projectDirectory, ProjectConfiguration configuration)
        {
            var config = _configurations[configuration];
            config.Clear();

            var configDirectory = GetConfigurationDirectory(projectDirectory, configuration);

            // A missing folder leaves the configuration empty, since it was cleared just before.
            if (!_fileSystem.DirectoryExists(configDirectory))
            {
                return;
            }

            var files = _fileSystem.EnumerateFiles(configDirectory, "*.json", SearchOption.TopDirectoryOnly);
            foreach (var settingsFile in files)
            {
                LoadSettingFile(settingsFile, config);
            }
        }

        public void Load(string projectDirectory, ProjectConfiguration configuration, ParallelOptions parallelOptions)
        {
            var config = _configurations[configuration];
            config.Clear();

            var configDirectory = GetConfigurationDirectory(projectDirectory, configuration);

            if (!_fileSystem.DirectoryExists(configDirectory))
            {
                return;
            }

            // Files are read concurrently, so which of two files defining the same key is kept is
            // not fixed from one load to the next.
            Parallel.ForEach(_fileSystem.EnumerateFiles(configDirectory, "*.json", SearchOption.TopDirectoryOnly), parallelOptions,
                settingsFile =>
                {
                    LoadSettingFile(settingsFile, config);
                }
            );
        }

        private void LoadSettingFile(string settingsFile, SettingsConfigurationValues config)
        {
            if (TryLoad(settingsFile, out var values))
            {
                var fileName = Path.GetFileName(settingsFile);
                // Locking the configuration keeps the check for an existing key and its insert
                // from interleaving across files loaded in parallel.
                lock (config)
                {
                    foreach (var kvp in values)
                    {
                        if (config.ContainsKey(kvp.Key))
                        {
                            Trace.TraceError("duplicate settings key " + kvp.Key + ", file: " + settingsFile);
                        }
                        else
                        {
                            config.SetValue(kvp.Key, kvp.Value, fileName);
                        }
                    }
                }
            }
        }

        public bool CanLoad(string projectDirectory, ProjectConfiguration configuration)
        {
            var path = GetConfigurationDirectory(projectDirectory, configuration);

            return _fileSystem.DirectoryExists(path);
        }

        private bool TryLoad(string settingsFile, out Dictionary<string, string> content)
        {
            content = null;

            try
            {
                // Any read or parse error is traced and reported as false, so one bad file skips
                // only its own settings; a file holding JSON null also yields false.
                var text = _fileSystem.ReadAllText(settingsFile);

                content = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
            }

            return content != null;
        }
    }
}
