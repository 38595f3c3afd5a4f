using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UiPath.Shared
{
    /// <summary>
    /// Reads and writes project.json and the files kept beside it: camelCase names (dictionary keys,
    /// such as the dependencies' package ids, as written), indented, no type names.
    /// </summary>
    public static class JsonProjectParser
    {
        public static string SerializeObject(object value) => JsonConvert.SerializeObject(value, Settings());

        public static T DeserializeObject<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings());

        internal static JsonSerializerSettings Settings() => new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            Formatting = Formatting.Indented,
            TypeNameHandling = TypeNameHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
    }

    /// <summary>
    /// Reads and writes the project's design data (.project files): as <see cref="JsonProjectParser"/>,
    /// leaving out what is not set.
    /// </summary>
    public static class JsonDesignDataParser
    {
        public static string SerializeObject(object value) => JsonConvert.SerializeObject(value, Settings());

        public static T DeserializeObject<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings());

        private static JsonSerializerSettings Settings()
        {
            var settings = JsonProjectParser.Settings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            return settings;
        }
    }
}
