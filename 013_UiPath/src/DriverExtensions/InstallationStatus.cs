/*
 * Maps each extension type to its status. Parse builds the map from a name-keyed JSON object, and
 * AsExtensionTypeDictionary then drops every key that does not convert to the enum. The indexer
 * never returns null: a type with no entry yields a new empty status, which is not stored.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.DriverExtensions
{
    public class InstallationStatus
    {
        private readonly Dictionary<ExtensionType, ExtensionStatus> _status;

        public ExtensionStatus this[ExtensionType extensionType]
        {
            get
            {
                if (_status.TryGetValue(extensionType, out var extensionStatus))
                {
                    return extensionStatus;
                }
                return new ExtensionStatus();
            }
            set
            {
                _status[extensionType] = value;
            }
        }

        public IEnumerable<ExtensionType> ExtensionTypes => _status.Keys.AsEnumerable();

        /// <summary>
        /// Taken from the first entry in enumeration order, or the empty string when the dictionary
        /// has no entries.
        /// </summary>
        public string CleanupExtensionsForProductCommand
            => _status.Values.FirstOrDefault()?.CleanupExtensionsForProductCommand ?? string.Empty;

        public InstallationStatus(Dictionary<ExtensionType, ExtensionStatus> statusDictionary)
        {
            // Stores the caller's dictionary itself, not a copy, so later changes to it show
            // through here; it must not be null.
            _status = statusDictionary;
        }

        public static InstallationStatus Parse(string statusJson, IDriverExtensionsLogger logger = null)
        {
            if (string.IsNullOrWhiteSpace(statusJson))
            {
                logger?.Log("Null or empty JSON string");
                return null;
            }

            try
            {
                var extensionNameDictionary = JsonConvert.DeserializeObject<Dictionary<string, ExtensionStatus>>(statusJson);
                // The JSON literal null deserializes to a null dictionary rather than throwing.
                if (extensionNameDictionary == null)
                {
                    logger?.Log("Failed to deserialize the statusJson: " + statusJson);
                    return null;
                }

                return new InstallationStatus(AsExtensionTypeDictionary(extensionNameDictionary));
            }
            catch (JsonException)
            {
                logger?.Log("Failed to deserialize the JSON");
                logger?.Log(statusJson);
                return null;
            }
        }

        public override string ToString()
        {
            // Json.NET writes enum keys as their names, which is the form Parse accepts back.
            return JsonConvert.SerializeObject(_status);
        }

        private static Dictionary<ExtensionType, ExtensionStatus> AsExtensionTypeDictionary(Dictionary<string, ExtensionStatus> extensionNameDictionary)
        {
            var extensionTypeDictionary = new Dictionary<ExtensionType, ExtensionStatus>();

            foreach (var extension in extensionNameDictionary)
            {
                string extensionName = extension.Key;
                ExtensionStatus extensionStatus = extension.Value;

                // Matching is case-sensitive and also accepts numeric strings. So
                // {"Chrome":…,"Opera":…} keeps only Chrome, and a key "0" would also map to Chrome
                // and overwrite an earlier Chrome entry.
                if (Enum.TryParse(extensionName, out ExtensionType extensionType))
                {
                    extensionTypeDictionary[extensionType] = extensionStatus;
                }
            }

            return extensionTypeDictionary;
        }
    }
}
